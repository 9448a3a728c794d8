// Stand-in for Silverlight's storyboards (see Windows.cs): they run on the plug-in's frames, each key frame
// setting its target's property as its KeyTime passes; Completed follows on the frame the last one has passed.
using System;
using System.Collections.Generic;

namespace System.Windows.Media.Animation
{
    public sealed class Storyboard : DependencyObject
    {
        internal static readonly List<Storyboard> Running = new List<Storyboard>();

        /// <summary> the element whose x:Names the targets are looked up in </summary>
        internal FrameworkElement Scope;
        private DateTime start;

        public Storyboard()
        {
            Children = new List<Timeline>();
        }

        internal List<Timeline> Children { get; private set; }
        public TimeSpan? BeginTime { get; set; }

        public event EventHandler Completed;

        public static void SetTargetName(Timeline element, string name)
        {
            element.TargetName = name;
        }

        public static void SetTargetProperty(Timeline element, string path)
        {
            element.TargetProperty = path;
        }

        public void Begin()
        {
            start = DateTime.Now + BeginTime.GetValueOrDefault();
            Running.Remove(this);
            Running.Add(this);
        }

        internal static void AdvanceAll()
        {
            foreach (Storyboard storyboard in Running.ToArray())
                storyboard.Advance(DateTime.Now - storyboard.start);
        }

        private void Advance(TimeSpan time)
        {
            if (time < TimeSpan.Zero)
                return;

            TimeSpan end = TimeSpan.Zero;
            foreach (Timeline animation in Children)
            {
                object target = Scope.FindName(animation.TargetName);
                string property = animation.TargetProperty.Trim('(', ')');
                property = property.Substring(property.LastIndexOf('.') + 1);
                foreach (KeyFrame frame in animation.KeyFrames)
                {
                    // A key frame whose KeyTime has passed sets its value outright, so an
                    // EasingDoubleKeyFrame jumps to its value at its KeyTime here. In Silverlight,
                    // the value eases toward it from the previous key frame over the interval.
                    if (frame.KeyTime <= time)
                        target.GetType().GetProperty(property).SetValue(target, frame.BoxedValue);
                    if (frame.KeyTime > end)
                        end = frame.KeyTime;
                }
            }

            if (time >= end)
            {
                Running.Remove(this);
                if (Completed != null)
                    Completed(this, EventArgs.Empty);
            }
        }
    }

    public abstract class Timeline : DependencyObject
    {
        internal string TargetName, TargetProperty;

        internal Timeline()
        {
            KeyFrames = new List<KeyFrame>();
        }

        internal List<KeyFrame> KeyFrames { get; private set; }
    }

    public class DoubleAnimationUsingKeyFrames : Timeline
    {
    }

    public class ObjectAnimationUsingKeyFrames : Timeline
    {
    }

    public abstract class KeyFrame : DependencyObject
    {
        internal KeyFrame()
        {
        }

        public TimeSpan KeyTime { get; set; }
        internal abstract object BoxedValue { get; }
    }

    public class EasingDoubleKeyFrame : KeyFrame
    {
        public double Value { get; set; }
        internal override object BoxedValue { get { return Value; } }
    }

    public class DiscreteObjectKeyFrame : KeyFrame
    {
        public object Value { get; set; }
        internal override object BoxedValue { get { return Value; } }
    }
}
