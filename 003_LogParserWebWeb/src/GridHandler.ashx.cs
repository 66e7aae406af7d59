using LogParserWeb.Core.Actions;
using System.Web;

namespace LogParserWeb.Web
{
    /// <summary>
    /// Answers the grid's requests: the action named by the "action" parameter gets the request's
    /// parameters and gives the JSON to write; an unknown action answers 404.
    /// </summary>
    public class GridHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            IAction action = ActionFactory.Create(context.Request.Params["action"] ?? string.Empty);
            if (action == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(action.Execute(context.Request.Params));
        }
    }
}
