// Stand-in for Silverlight's controls, shapes and media types (see Windows.cs): only what the game calls.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        protected virtual void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
        }

        protected virtual void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
        }

        internal void RaiseMouseLeftButton(bool down, MouseButtonEventArgs e)
        {
            if (down)
                OnMouseLeftButtonDown(e);
            else
                OnMouseLeftButtonUp(e);
        }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        private readonly List<UIElement> children = new List<UIElement>();

        /// <summary>
        /// Children is a plain list here and adds any element without a check. Silverlight's Panel
        /// throws an InvalidOperationException when the added element is already the child of
        /// another element.
        /// </summary>
        public List<UIElement> Children { get { return children; } }
    }

    public class Canvas : Panel
    {
        public static double GetLeft(UIElement element)
        {
            return element.Left;
        }

        public static void SetLeft(UIElement element, double length)
        {
            element.Left = length;
        }

        public static double GetTop(UIElement element)
        {
            return element.Top;
        }

        public static void SetTop(UIElement element, double length)
        {
            element.Top = length;
        }
    }

    public class Grid : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public TextBlock()
        {
            Text = "";
        }

        public string Text { get; set; }
    }

    public class Button : Control
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    /// <summary> There is no sound device: it keeps its source and whether it plays, and so never ends. </summary>
    public class MediaElement : FrameworkElement
    {
        internal bool Playing;

        public MediaElement()
        {
            AutoPlay = true;
        }

        public Uri Source { get; set; }
        public bool AutoPlay { get; set; }

#pragma warning disable 67
        public event RoutedEventHandler MediaEnded;
#pragma warning restore 67

        public void Play()
        {
            Playing = true;
        }

        public void Stop()
        {
            // Stop here only clears the flag. Silverlight's MediaElement.Stop also sets the
            // playback position back to the start.
            Playing = false;
        }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public abstract class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
    }

    public class Ellipse : Shape
    {
    }

    public class Rectangle : Shape
    {
    }

    public class Path : Shape
    {
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        internal byte A, R, G, B;

        internal Color(byte r, byte g, byte b)
        {
            A = 255;
            R = r;
            G = g;
            B = b;
        }
    }

    public static class Colors
    {
        public static Color LightGray { get { return new Color(211, 211, 211); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        internal Color Color;

        public SolidColorBrush(Color color)
        {
            Color = color;
        }
    }

    public class GradientStop : DependencyObject
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public class GradientStopCollection : List<GradientStop>
    {
    }

    public class LinearGradientBrush : Brush
    {
        internal GradientStopCollection GradientStops;
        internal double Angle;

        public LinearGradientBrush(GradientStopCollection gradientStopCollection, double angle)
        {
            GradientStops = gradientStopCollection;
            Angle = angle;
        }
    }

    public class RotateTransform : DependencyObject
    {
        public double Angle { get; set; }
    }

    public static class CompositionTarget
    {
        /// <summary> raised once a frame, before the frame is drawn </summary>
        public static event EventHandler Rendering;

        internal static void RaiseRendering()
        {
            if (Rendering != null)
                Rendering(null, EventArgs.Empty);
        }

        internal static void Clear()
        {
            Rendering = null;
        }
    }
}
