/*
 * Renders a registered optimization bundle inline in the page, as a style or script element,
 * instead of linking to its URL. Both helpers use LoadBundleContent, which finds the bundle by its
 * virtual path and generates its response content.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Optimization;

namespace ALROREN.Portal.Extensions
{
    public static class HtmlHelperExtensions
    {
        public static IHtmlString InlineStyles(
            this HtmlHelper htmlHelper,
            string bundleVirtualPath)
        {
            var content = LoadBundleContent(htmlHelper.ViewContext.HttpContext, bundleVirtualPath);

            // The bundle content is concatenated without encoding and wrapped in HtmlString, so
            // Razor writes it as it is.
            var html = "<style rel=\"stylesheet\" type=\"text/css\" crossorigin=\"anonymous\">" + content + "</style>";

            return new HtmlString(html);
        }

        public static IHtmlString InlineScripts(
            this HtmlHelper htmlHelper,
            string bundleVirtualPath)
        {
            var content = LoadBundleContent(htmlHelper.ViewContext.HttpContext, bundleVirtualPath);

            var html = "<script type=\"text/javascript\" crossorigin=\"anonymous\">" + content + "</script>";

            return new HtmlString(html);
        }

        private static string LoadBundleContent(
            HttpContextBase httpContext,
            string bundleVirtualPath)
        {
            var context = new BundleContext(
                httpContext,
                BundleTable.Bundles,
                bundleVirtualPath);

            // Single throws InvalidOperationException unless exactly one registered bundle has
            // this path, so an unregistered path makes the view fail to render.
            var bundle = BundleTable
                .Bundles
                .Single(b => b.Path == bundleVirtualPath);

            var bundleResponse = bundle.GenerateBundleResponse(context);

            return bundleResponse.Content;
        }
    }
}
