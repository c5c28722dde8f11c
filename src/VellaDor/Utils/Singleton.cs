/*
 * Lazily resolves one instance of component T. The getter reuses a cached instance, then searches
 * the scene, and only then creates a new GameObject and calls Init on it.
 */
using UnityEngine;

namespace VellaDor.Utils
{
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T m_Instance = null;

        public static T instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType(typeof(T)) as T;
                    // After application quit nothing new is created, so the getter returns null
                    // during shutdown.
                    if (m_Instance == null && !onClose)
                    {
                        m_Instance = new GameObject("*_RequestManager_*", typeof(T)).GetComponent<T>();
                        m_Instance.Init();
                    }
                }
                return m_Instance;
            }
        }
        public virtual void Awake()
        {
            // The first instance to wake is kept. Init runs only for instances the getter creates
            // itself.
            if (m_Instance == null) { m_Instance = this as T; }
        }

        public virtual void Init() { }

        private static bool onClose = false;
        void OnApplicationQuit()
        {
            m_Instance = null;
            onClose = true;
        }
    }
}
