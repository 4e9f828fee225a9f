// Stand-in for the Xamarin.Forms Android platform: ExportRendererAttribute, an assembly's
// registration of the renderer for an element type (read by Forms.Init).
using System;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target)
            : base(handler, target)
        {
        }
    }
}
