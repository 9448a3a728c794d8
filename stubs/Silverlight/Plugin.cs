// Stand-in for the Silverlight plug-in's own part: it creates the application, shows its RootVisual, runs
// the frames in real time and passes on the player's mouse, clicks and focus, one command a line. In place
// of drawing, "screen" prints each visible element as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Silverlight
{
    public class Plugin
    {
        private const double FrameMilliseconds = 1000.0 / 60;
        private const string Commands = "move X Y, down, up, click NAME, focus, blur, wait MS or screen";
        private readonly TextWriter output;
        private Point mouse;

        private Plugin(Application application, TextWriter output)
        {
            Application = application;
            this.output = output;
        }

        public Application Application { get; private set; }

        private Control Root
        {
            get { return (Control)Application.RootVisual; }
        }

        /// <summary> creates the application, raises its Startup and the Loaded of its RootVisual </summary>
        public static Plugin Start<TApplication>(TextWriter output) where TApplication : Application, new()
        {
            CompositionTarget.Clear();
            Storyboard.Running.Clear();
            Deployment.Current.Dispatcher.Clear();

            Plugin plugin = new Plugin(new TApplication(), output);
            plugin.Guard(delegate
            {
                plugin.Application.RaiseStartup();
                ((FrameworkElement)plugin.Application.RootVisual).RaiseLoaded();
            });
            return plugin;
        }

        /// <summary> carries out each line of the input, then closes the page: raises the Unloaded of its RootVisual, then Exit </summary>
        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
                Do(line);
            Guard(((FrameworkElement)Application.RootVisual).RaiseUnloaded);
            Application.RaiseExit();
        }

        public void Do(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            double x = 0, y = 0;
            bool readable;
            if (command == "move")
                readable = words.Length == 3 && double.TryParse(words[1], out x) && double.TryParse(words[2], out y);
            else if (command == "wait")
                readable = words.Length == 2 && double.TryParse(words[1], out x) && x >= 0;
            else if (command == "click")
                readable = words.Length == 2;
            else
                readable = words.Length == 1 && new[] { "down", "up", "focus", "blur", "screen" }.Contains(command);
            if (!readable)
            {
                output.WriteLine("cannot read \"" + line + "\": the commands are " + Commands);
                return;
            }

            switch (command)
            {
                case "move":
                    mouse = new Point(x, y);
                    // Only the RootVisual gets MouseMove here, with the stored pointer position;
                    // in Silverlight the event starts at the element under the pointer and bubbles
                    // up to the root.
                    Guard(delegate { Root.RaiseMouseMove(new MouseEventArgs(mouse)); });
                    break;
                case "down":
                case "up":
                    Guard(delegate { Root.RaiseMouseLeftButton(command == "down", new MouseButtonEventArgs(mouse)); });
                    break;
                case "click":
                    // Click is raised on the named visible Button directly, without the pointer
                    // being over it; in Silverlight Click follows pointer or keyboard input on the
                    // button itself.
                    Button button = Visible(Root, 0).Select(shown => shown.Key).OfType<Button>().FirstOrDefault(b => b.Name == words[1]);
                    if (button == null)
                        output.WriteLine("no visible Button named " + words[1]);
                    else
                        Guard(button.RaiseClick);
                    break;
                case "focus":
                case "blur":
                    // Focus and blur reach the RootVisual alone; in Silverlight GotFocus and
                    // LostFocus start at the element that gains or loses focus and bubble up.
                    Guard(delegate { Root.RaiseFocus(command == "focus"); });
                    break;
                case "wait":
                    Wait(x);
                    break;
                case "screen":
                    foreach (KeyValuePair<UIElement, int> shown in Visible(Root, 0))
                        output.WriteLine(new string(' ', 2 * shown.Value) + Describe(shown.Key));
                    break;
            }
        }

        /// <summary> runs frames, about 60 a second, for the given time </summary>
        private void Wait(double milliseconds)
        {
            DateTime start = DateTime.Now;
            for (int frame = 1; (DateTime.Now - start).TotalMilliseconds < milliseconds; frame++)
            {
                Guard(delegate
                {
                    Deployment.Current.Dispatcher.RunQueued();
                    Storyboard.AdvanceAll();
                    CompositionTarget.RaiseRendering();
                });
                double untilNext = frame * FrameMilliseconds - (DateTime.Now - start).TotalMilliseconds;
                if (untilNext > 0)
                    Thread.Sleep(TimeSpan.FromMilliseconds(untilNext));
            }
        }

        /// <summary> an exception that escapes goes to the application; unhandled there, it ends the program </summary>
        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception);
                Application.RaiseUnhandledException(e);
                if (!e.Handled)
                    throw;
            }
        }

        /// <summary> each element that is visible under visible parents, with its depth </summary>
        private static IEnumerable<KeyValuePair<UIElement, int>> Visible(UIElement element, int depth)
        {
            if (element == null || element.Visibility != Visibility.Visible || element.Opacity <= 0)
                yield break;

            yield return new KeyValuePair<UIElement, int>(element, depth);
            IEnumerable<UIElement> children = element is Panel ? ((Panel)element).Children.ToArray()
                : element is UserControl ? new[] { ((UserControl)element).Content } : new UIElement[0];
            foreach (UIElement child in children)
                foreach (KeyValuePair<UIElement, int> shown in Visible(child, depth + 1))
                    yield return shown;
        }

        private static string Describe(UIElement element)
        {
            string line = element.GetType().Name + (element.Name == null ? "" : " " + element.Name)
                + " (" + Math.Round(element.Left) + "," + Math.Round(element.Top) + ")";
            if (element is TextBlock)
                line += " \"" + ((TextBlock)element).Text + "\"";
            if (element is MediaElement && ((MediaElement)element).Playing)
                line += (" playing " + ((MediaElement)element).Source).TrimEnd();
            return line;
        }
    }
}
