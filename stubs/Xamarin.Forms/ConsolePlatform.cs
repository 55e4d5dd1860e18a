// Part of the Xamarin.Forms stand-in: a plain console platform, the phone's stand-in. It shows the current page as
// text (its title while it has a navigation bar, each row of its list as the texts of its template's labels, its
// visible labels), taps the row whose number is typed, goes back on an empty line and quits at the end of input.
// It sends Appearing and Disappearing as a phone does, gives a page a portrait phone's size when it is shown, and
// runs what Device.BeginInvokeOnMainThread hands it on its main loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Xamarin.Forms.Platform
{
    public class ConsolePlatform
    {
        public static ConsolePlatform Current { get; private set; }

        private readonly BlockingCollection<Action> mainLoop = new BlockingCollection<Action>();
        private readonly Application application;
        private readonly TextWriter output;
        private Page shown;
        private string shownText;
        private bool quit;

        public ConsolePlatform(Application application, TextWriter output)
        {
            this.application = application;
            this.output = output;
            Current = this;
        }

        public static void Run(Application application)
        {
            new ConsolePlatform(application, Console.Out).Run(Console.In);
        }

        public void Run(TextReader input)
        {
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    string typed = line.Trim();
                    Post(() => Type(typed));
                }
                Post(() => quit = true);
            }) { IsBackground = true }.Start();
            Refresh();
            while (!quit)
            {
                mainLoop.Take()();
                Refresh();
            }
        }

        public void Post(Action action)
        {
            mainLoop.Add(action);
        }

        private Page CurrentPage => (application.MainPage as NavigationPage)?.CurrentPage ?? application.MainPage;

        private void Type(string typed)
        {
            int row;
            ListView list = Views(CurrentPage).OfType<ListView>().FirstOrDefault();
            IList<object> rows = list?.Items ?? new object[0];
            if (typed == "")
            {
                (application.MainPage as NavigationPage)?.PopAsync();
            }
            else if (int.TryParse(typed, out row) && row >= 1 && row <= rows.Count)
            {
                list.Tap(rows[row - 1]);
            }
            else
            {
                output.WriteLine("Type a row's number, or an empty line to go back.");
            }
        }

        private void Refresh()
        {
            if (CurrentPage != shown)
            {
                shown?.SendDisappearing();
                shown = CurrentPage;
                shown.Layout(new Rectangle(0, 0, 360, 640));
                shown.SendAppearing();
            }
            var text = new List<string>();
            if (NavigationPage.GetHasNavigationBar(shown))
            {
                text.Add("== " + shown.Title + " ==");
            }
            text.AddRange(Lines(shown));
            string page = string.Join(Environment.NewLine, text);
            if (page != shownText)
            {
                output.WriteLine(page);
                output.WriteLine();
                shownText = page;
            }
        }

        private static IEnumerable<object> Children(object view)
        {
            object[] children = view is Layout layout ? layout.Children.ToArray<object>()
                : view is ContentPage page ? new object[] { page.Content }
                : view is ViewCell cell ? new object[] { cell.View } : new object[0];
            return children.Where(child => child != null);
        }

        private static IEnumerable<object> Views(object view)
        {
            return new[] { view }.Concat(Children(view).SelectMany(Views));
        }

        private static IEnumerable<string> Lines(object view)
        {
            if (view is VisualElement element && !element.IsVisible)
            {
                return new string[0];
            }
            var lines = new List<string>();
            if (view is Label label)
            {
                lines.Add(label.Text);
            }
            if (view is ListView list)
            {
                lines.AddRange(list.Items.Select((item, row) => string.Format("{0,3}. ", row + 1)
                    + string.Join(" ", Lines(list.ItemTemplate?.CreateContent(item)).Select(text => text.Trim()))));
            }
            return lines.Concat(Children(view).SelectMany(Lines));
        }
    }
}
