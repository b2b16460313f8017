// A stand-in of the Windows Phone SDK, for running the app on this machine: the part of the XAML
// compiler's work that the app's code relies on, done when a component is initialized.
namespace Microsoft.Phone
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Reads the resource at a path of the app's package, or gives null when there is none.
        /// </summary>
        internal static XElement Find(Assembly package, string path)
        {
            var stream = package.GetManifestResourceStream(path.TrimStart('/'));
            return stream == null ? null : XElement.Load(stream);
        }

        /// <summary>
        /// Gives the type that the XAML's x:Class names.
        /// </summary>
        internal static Type ClassOf(Assembly package, XElement xaml)
        {
            return package.GetType((string)xaml.Attribute(X + "Class"), true);
        }

        /// <summary>
        /// Loads the .xaml whose x:Class is the component's type and applies the root's property
        /// elements: each child is created and set to that property, or added when it is a list.
        /// </summary>
        internal static XElement Load(object component)
        {
            var type = component.GetType();
            var root = type.Assembly.GetManifestResourceNames()
                .Where(x => x.EndsWith(".xaml"))
                .Select(x => Find(type.Assembly, x))
                .First(x => ClassOf(type.Assembly, x) == type);

            foreach (var element in root.Elements().Where(x => x.Name.LocalName.Contains('.')))
            {
                var property = type.GetProperty(element.Name.LocalName.Split('.')[1]);
                foreach (var child in element.Elements())
                {
                    var list = property.GetValue(component) as IList;
                    if (list != null)
                    {
                        list.Add(Create(child, component));
                    }
                    else
                    {
                        property.SetValue(component, Create(child, component));
                    }
                }
            }

            return root;
        }

        /// <summary>
        /// Creates a clr-namespace element, hooks its event attributes to the root's methods of
        /// those names and sets its plain attributes.
        /// </summary>
        private static object Create(XElement element, object root)
        {
            // clr-namespace:Namespace;assembly=Assembly
            var parts = element.Name.NamespaceName.Split(':', ';', '=');
            var type = Type.GetType(parts[1] + "." + element.Name.LocalName + ", " + parts[3], true);
            var item = Activator.CreateInstance(type);
            foreach (var attribute in element.Attributes().Where(x => !x.IsNamespaceDeclaration))
            {
                var e = type.GetEvent(attribute.Name.LocalName);
                if (e != null)
                {
                    e.AddEventHandler(item, Delegate.CreateDelegate(e.EventHandlerType, root, attribute.Value));
                    continue;
                }

                var property = type.GetProperty(attribute.Name.LocalName);
                property.SetValue(item, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
            }

            return item;
        }
    }
}
