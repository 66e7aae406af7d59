using System.Collections.Specialized;

namespace LogParserWeb.Core.Actions
{
    /// <summary>
    /// A request handler that turns request parameters into a response string.
    /// </summary>
    public interface IAction
    {
        string Execute(NameValueCollection reqParams);
    }
}
