// Stand-in for the plug-in's XAML reader (see Windows.cs): Application.LoadComponent reads the XAML that the
// markup compile (Silverlight.targets) embedded, builds its elements into the component and keeps their x:Names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Type[] StandInTypes = typeof(Xaml).Assembly.GetExportedTypes();

        /// <summary> resourceLocator is "/Assembly;component/path of the .xaml" </summary>
        internal static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            // Here the resource is looked up in the assembly's manifest by the path after
            // ";component/".
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                if (stream == null)
                    throw new IOException("no XAML resource " + resourceLocator);
                Dictionary<string, object> names = new Dictionary<string, object>();
                Fill(component, XElement.Load(stream), names, component as FrameworkElement);
                if (component is FrameworkElement)
                    ((FrameworkElement)component).Names = names;
            }
        }

        private static object Create(XElement element, Dictionary<string, object> names, FrameworkElement scope)
        {
            Type type = TypeOf(element.Name);
            if (type.IsEnum)
                return Enum.Parse(type, element.Value.Trim());

            object created = Activator.CreateInstance(type);
            Fill(created, element, names, scope);
            return created;
        }

        private static void Fill(object target, XElement element, Dictionary<string, object> names, FrameworkElement scope)
        {
            if (target is Storyboard)
                ((Storyboard)target).Scope = scope;

            foreach (XAttribute attribute in element.Attributes())
            {
                string[] name = attribute.Name.LocalName.Split('.');
                if (attribute.Name == X + "Name")
                {
                    names[attribute.Value] = target;
                    if (target is UIElement)
                        ((UIElement)target).Name = attribute.Value;
                }
                else if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace == X)
                {
                }
                else if (name.Length == 2)
                {
                    // an attached property: Canvas.Left, Storyboard.TargetName
                    MethodInfo setter = TypeOf(XName.Get(name[0], Presentation)).GetMethod("Set" + name[1]);
                    setter.Invoke(null, new[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(name[0], Members);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }

            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                    Assign(target, name[1], child.Elements().Select(e => Create(e, names, scope)).ToList());
                else
                    Assign(target, ContentProperty(target), new[] { Create(child, names, scope) });
            }
        }

        /// <summary> adds the values to a collection property, or sets a single one </summary>
        private static void Assign(object target, string property, IEnumerable<object> values)
        {
            PropertyInfo info = target.GetType().GetProperty(property, Members);
            IList list = info.GetValue(target) as IList;
            foreach (object value in values)
            {
                if (list != null)
                    list.Add(value);
                else
                    info.SetValue(target, value);
            }
        }

        private static string ContentProperty(object target)
        {
            // The content property is the first of these names that the target's type has.
            // Silverlight's XAML parser instead reads the ContentProperty attribute on the type,
            // so a type with more than one of these properties can get its children in a different
            // property here.
            return new[] { "Children", "KeyFrames", "Content" }.First(name => target.GetType().GetProperty(name, Members) != null);
        }

        private static Type TypeOf(XName name)
        {
            if (name.NamespaceName.StartsWith("clr-namespace:"))
            {
                // clr-namespace:GamesEngine;assembly=GamesEngine
                string[] parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(new[] { ";assembly=" }, StringSplitOptions.None);
                return Type.GetType(parts[0] + "." + name.LocalName + ", " + parts[1], true);
            }
            return StandInTypes.First(type => type.Name == name.LocalName);
        }

        private static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
            // A Brush attribute must be the name of a property of the stub Colors, such as Red.
            // Silverlight's parser also reads hex colours such as #FFFF0000, but here GetProperty
            // returns null for them and the call throws.
            if (type == typeof(Brush))
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(value).GetValue(null));
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
