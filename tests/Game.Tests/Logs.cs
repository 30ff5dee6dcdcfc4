/*
 * Collects the messages of the errors and exceptions the game logs while an action runs. The
 * handler is removed in finally, so an action that throws leaves no handler behind and its
 * exception passes on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>The errors the game logs while an action runs.</summary>
    static class Logs
    {
        public static List<string> Errors(Action action)
        {
            List<string> errors = new List<string>();
            Application.LogCallback keep = (message, trace, type) =>
            {
                if (type == LogType.Error || type == LogType.Exception) errors.Add(message);
            };
            Application.logMessageReceived += keep;
            try { action(); }
            finally { Application.logMessageReceived -= keep; }
            return errors;
        }
    }
}
