/*
 * Maps an action name to its handler; only "eventlog" is known, and it yields an IISW3CLogAction.
 */
using System;

namespace LogParserWeb.Core.Actions
{
    public class ActionFactory
    {
        public static IAction Create(string actionName)
        {
            // Trimming and lowercasing let " EventLog " match; unknown names return null, and a
            // null name throws on Trim.
            switch (actionName.Trim().ToLower())
            {
                case "eventlog":
                    return new IISW3CLogAction();
                default:
                    return null;
            }
        }
    }
}
