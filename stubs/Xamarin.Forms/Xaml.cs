// Part of the Xamarin.Forms stand-in: builds a page from its .xaml (embedded by Xamarin.Forms.targets) when
// InitializeComponent runs: its elements, x:Name, the event attributes, property elements such as
// ContentPage.BindingContext, attached setters such as NavigationPage.HasNavigationBar, and DataTemplates whose
// {Binding Path} values are read from each item. Attributes and markup that the stand-in has no member for are skipped.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            Assembly assembly = callingType.Assembly;
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml")))
            {
                XElement root = XDocument.Load(assembly.GetManifestResourceStream(name)).Root;
                if ((string)root.Attribute(XamlLoader.X + "Class") == callingType.FullName)
                {
                    new XamlLoader(view, assembly, null).Fill(view, root);
                    return view;
                }
            }
            throw new InvalidOperationException("No .xaml resource holds x:Class " + callingType.FullName);
        }
    }

    internal class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        private static readonly XNamespace Forms = "http://xamarin.com/schemas/2014/forms";
        private readonly object root;
        private readonly Assembly local;
        private readonly object item;

        internal XamlLoader(object root, Assembly local, object item)
        {
            this.root = root;
            this.local = local;
            this.item = item;
        }

        internal void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                SetAttribute(target, attribute);
            }
            foreach (XElement child in element.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                {
                    PropertyInfo property = target.GetType().GetProperty(parts[1]);
                    foreach (XElement value in child.Elements())
                    {
                        Assign(target, property, value);
                    }
                }
                else
                {
                    var content = target.GetType().GetCustomAttribute<ContentPropertyAttribute>();
                    Assign(target, content == null ? null : target.GetType().GetProperty(content.Name), child);
                }
            }
        }

        private void Assign(object target, PropertyInfo property, XElement element)
        {
            object value = property == null ? null : Create(element);
            if (value == null)
            {
                return;
            }
            if (!property.CanWrite && property.GetValue(target) is IList list)
            {
                list.Add(value);
            }
            else if (property.CanWrite && property.PropertyType.IsInstanceOfType(value))
            {
                property.SetValue(target, value);
            }
        }

        private object Create(XElement element)
        {
            Type type = Resolve(element.Name);
            if (type == typeof(DataTemplate))
            {
                XElement content = element.Elements().First();
                // The stub builds the template's root per item, with bindings read from that item,
                // while the DataTemplate.CreateContent of Xamarin.Forms takes no item and its
                // bindings follow the BindingContext set later.
                return new DataTemplate(data => new XamlLoader(root, local, data).Create(content));
            }
            if (type == null || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            object created = Activator.CreateInstance(type);
            Fill(created, element);
            return created;
        }

        private Type Resolve(XName name)
        {
            if (name.Namespace == Forms)
            {
                return typeof(Element).Assembly.GetType("Xamarin.Forms." + name.LocalName);
            }
            if (!name.NamespaceName.StartsWith("clr-namespace:"))
            {
                return null;
            }
            string[] parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(';');
            Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : local;
            return assembly.GetType(parts[0] + "." + name.LocalName);
        }

        private void SetAttribute(object target, XAttribute attribute)
        {
            string name = attribute.Name.LocalName;
            if (attribute.Name.Namespace == X && name == "Name")
            {
                ((Element)root).names[attribute.Value] = target;
            }
            if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None)
            {
                return;
            }
            string[] parts = name.Split('.');
            if (parts.Length == 2)
            {
                MethodInfo setter = Resolve(Forms + parts[0])?.GetMethod("Set" + parts[1], BindingFlags.Public | BindingFlags.Static);
                setter?.Invoke(null, new[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
                return;
            }
            EventInfo eventInfo = target.GetType().GetEvent(name);
            if (eventInfo != null)
            {
                MethodInfo handler = root.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .First(m => m.Name == attribute.Value && m.GetParameters().Length == 2);
                eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, handler));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null || !property.CanWrite)
            {
                return;
            }
            // The stub reads the value once, while loading, from a single property name, while
            // bindings in Xamarin.Forms follow dotted paths and update when the source changes.
            if (attribute.Value.StartsWith("{Binding "))
            {
                object source = item ?? ((BindableObject)root).BindingContext;
                string path = attribute.Value.Substring("{Binding ".Length).TrimEnd('}').Trim();
                object value = source?.GetType().GetProperty(path)?.GetValue(source);
                property.SetValue(target, property.PropertyType == typeof(string) ? value?.ToString() : value);
            }
            else if (!attribute.Value.StartsWith("{"))
            {
                property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
        }

        private static object Convert(string value, Type type)
        {
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }
    }
}
