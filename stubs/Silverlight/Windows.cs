// Stand-in for the Silverlight plug-in's System.Windows assemblies, which cannot be had here: only the
// types and members that Dragon and GamesEngine call, doing the plug-in's work in the plainest form.
// There is no layout pass and no renderer; Silverlight.Plugin prints the visible elements as text.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyObject
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }

    public struct Point
    {
        public Point(double x, double y)
            : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Thickness
    {
        /// <summary>
        /// Internal fields here; Silverlight's Thickness exposes Left, Top, Right and Bottom as
        /// public properties.
        /// </summary>
        internal double Left, Top, Right, Bottom;

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        internal ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    public class UIElement : DependencyObject
    {
        /// <summary> x:Name, and Canvas.Left / Canvas.Top </summary>
        internal string Name;
        internal double Left, Top;

        public UIElement()
        {
            Opacity = 1;
        }

        public Visibility Visibility { get; set; }
        public double Opacity { get; set; }
        /// <summary>
        /// Typed RotateTransform here; Silverlight's RenderTransform takes any Transform.
        /// </summary>
        public RotateTransform RenderTransform { get; set; }

        public event MouseEventHandler MouseMove;
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;

        internal void RaiseMouseMove(MouseEventArgs e)
        {
            if (MouseMove != null)
                MouseMove(this, e);
        }

        internal void RaiseFocus(bool got)
        {
            RoutedEventHandler handler = got ? GotFocus : LostFocus;
            if (handler != null)
                handler(this, new RoutedEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary> the x:Names of the XAML that this element was loaded from </summary>
        internal Dictionary<string, object> Names;

        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
            Resources = new List<object>();
        }

        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// With no layout pass, ActualWidth is just Width, or 0 when Width is unset; in Silverlight
        /// it is the size the last layout gave, which can differ from Width.
        /// </summary>
        public double ActualWidth { get { return double.IsNaN(Width) ? 0 : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? 0 : Height; } }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public Cursor Cursor { get; set; }
        /// <summary>
        /// A plain list, where Silverlight's Resources is a ResourceDictionary keyed by name.
        /// </summary>
        public List<object> Resources { get; private set; }

        public event RoutedEventHandler Loaded;
        public event RoutedEventHandler Unloaded;

        public object FindName(string name)
        {
            object found = null;
            if (Names != null)
                Names.TryGetValue(name, out found);
            return found;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }

        internal void RaiseUnloaded()
        {
            if (Unloaded != null)
                Unloaded(this, new RoutedEventArgs());
        }
    }

    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.Load(component, resourceLocator);
        }

        internal void RaiseStartup()
        {
            if (Startup != null)
                Startup(this, new StartupEventArgs());
        }

        internal void RaiseExit()
        {
            if (Exit != null)
                Exit(this, EventArgs.Empty);
        }

        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            if (UnhandledException != null)
                UnhandledException(this, e);
        }
    }

    public class Deployment : DependencyObject
    {
        private static readonly Deployment current = new Deployment();
        private readonly Dispatcher dispatcher = new Dispatcher();

        public static Deployment Current { get { return current; } }
        public Dispatcher Dispatcher { get { return dispatcher; } }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        /// <summary> queues the action for the plug-in's next frame </summary>
        public void BeginInvoke(Action action)
        {
            // Returns nothing here, unlike Silverlight's BeginInvoke, which returns a
            // DispatcherOperation; the action waits until Plugin.Wait runs a frame.
            queue.Enqueue(action);
        }

        internal void RunQueued()
        {
            for (int count = queue.Count; count > 0; count--)
                queue.Dequeue()();
        }

        internal void Clear()
        {
            queue.Clear();
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow window = new HtmlWindow();

        public static HtmlWindow Window { get { return window; } }
    }

    public class HtmlWindow
    {
        /// <summary> the page's script runs nowhere: it goes to standard error, as to the page's console </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            // Always null here, where Silverlight returns the script's result.
            return null;
        }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        private readonly Point position;

        internal MouseEventArgs(Point position)
        {
            this.position = position;
        }

        /// <summary> the position over the page: the root element sits at 0,0 of the plug-in </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            // relativeTo is ignored; Silverlight gives the point relative to that element.
            return position;
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position)
            : base(position)
        {
        }
    }

    public sealed class Cursor
    {
    }

    public static class Cursors
    {
        private static readonly Cursor none = new Cursor();

        public static Cursor None { get { return none; } }
    }
}

namespace System.Windows.Documents
{
    /// <summary> the game only imports this namespace </summary>
    public class Run : DependencyObject
    {
    }
}

namespace System.Windows.Ink
{
    /// <summary> the game only imports this namespace </summary>
    public class Stroke : DependencyObject
    {
    }
}
