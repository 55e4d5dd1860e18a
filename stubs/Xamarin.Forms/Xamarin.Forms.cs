// Stand-in for Xamarin.Forms (not served here): only the members that the Mobile TV pages, their .xaml files
// and the console platform (ConsolePlatform.cs) use. Xaml.cs builds a page from its .xaml when it runs;
// Xamarin.Forms.targets makes each page's partial class from its .xaml at build time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Platform;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
    }

    public static class Device
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            ConsolePlatform.Current.Post(action);
        }
    }

    public class BindableObject
    {
        public object BindingContext { get; set; }
    }

    public class Element : BindableObject
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            object found;
            return element.names.TryGetValue(name, out found) ? (T)found : default(T);
        }
    }

    public class VisualElement : Element
    {
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The stub stores no bounds and calls OnSizeAllocated on every call, while Xamarin.Forms
        /// keeps the bounds on the element.
        /// </summary>
        public void Layout(Rectangle bounds)
        {
            OnSizeAllocated(bounds.Width, bounds.Height);
        }

        protected virtual void OnSizeAllocated(double width, double height) { }
    }

    public class View : VisualElement { }

    [ContentProperty("Children")]
    public class Layout : View
    {
        public IList<View> Children { get; } = new List<View>();
    }

    public class Grid : Layout { }

    public class StackLayout : Layout { }

    public class Label : View
    {
        public string Text { get; set; }
    }

    [ContentProperty("View")]
    public class ViewCell : Element
    {
        public View View { get; set; }
    }

    public class DataTemplate
    {
        private readonly Func<object, object> loadTemplate;

        internal DataTemplate(Func<object, object> loadTemplate) { this.loadTemplate = loadTemplate; }

        internal object CreateContent(object item) { return loadTemplate(item); }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item) { Group = group; Item = item; }
        public object Group { get; }
        public object Item { get; }
    }

    public class ListView : View
    {
        public IEnumerable ItemsSource { get; set; }
        public object SelectedItem { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        internal IList<object> Items => (ItemsSource ?? new object[0]).Cast<object>().ToList();

        internal void Tap(object item)
        {
            SelectedItem = item;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
        }
    }

    public interface INavigation
    {
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task PopAsync();
    }

    public class Page : VisualElement
    {
        internal NavigationPage navigationPage;
        internal bool hasNavigationBar = true;

        public string Title { get; set; }
        public INavigation Navigation => navigationPage;
        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        public void SendAppearing()
        {
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        public void SendDisappearing()
        {
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public View Content { get; set; }
    }

    public class NavigationPage : Page, INavigation
    {
        private readonly List<Page> stack = new List<Page>();

        public NavigationPage(Page root)
        {
            PushAsync(root);
        }

        public Page CurrentPage => stack[stack.Count - 1];

        public Task PushAsync(Page page)
        {
            return PushAsync(page, true);
        }

        /// <summary>
        /// The stub ignores animated, while Xamarin.Forms uses it to animate the push.
        /// </summary>
        public Task PushAsync(Page page, bool animated)
        {
            page.navigationPage = this;
            stack.Add(page);
            return Task.FromResult(0);
        }

        /// <summary>
        /// The stub returns a plain Task, while the PopAsync of Xamarin.Forms gives a
        /// Task&lt;Page&gt; holding the popped page.
        /// </summary>
        public Task PopAsync()
        {
            if (stack.Count > 1)
            {
                stack.RemoveAt(stack.Count - 1);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// The stub casts to Page, so any other object throws InvalidCastException, while
        /// Xamarin.Forms sets an attached property on any BindableObject.
        /// </summary>
        public static void SetHasNavigationBar(BindableObject page, bool value) { ((Page)page).hasNavigationBar = value; }
        public static bool GetHasNavigationBar(BindableObject page) { return ((Page)page).hasNavigationBar; }
    }

    public class Application
    {
        public Page MainPage { get; set; }
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly | AttributeTargets.Module)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; }
    }
}
