/*
 * Declares a callback-style delegate for reporting progress on an id.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

}
