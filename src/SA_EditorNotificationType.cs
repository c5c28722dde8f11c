/*
 * Kinds of editor notification: message, achievement, leaderboards or error.
 */
using UnityEngine;

public enum SA_EditorNotificationType
    {
        Message,
        Achievement,
        Leaderboards,
        Error
    }
