/*
 * Delegate taking an id, a double progress value and a bool callback.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
