/*
 * Abstract base whose subclasses implement Execute, turning request parameters into a response
 * string.
 */
using System.Collections.Specialized;

namespace LogParserWeb.Core.Actions
{
    public abstract class ActionBase : IAction
    {
        public abstract string Execute(NameValueCollection reqParams);
    }
}
