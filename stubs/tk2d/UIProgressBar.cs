// Stand-in for the UI library's progress bar that PlayerInfoView declares and never drives; nothing of it is called.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
}
