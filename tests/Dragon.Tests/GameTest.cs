using System.IO;
using System.Linq;
using System.Reflection;
using Dragon;
using Silverlight;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DragonTests
{
    /// <summary> Starts Dragon.App on the plug-in's stand-in, as the start program does </summary>
    public abstract class GameTest
    {
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Plugin Plugin;
        protected readonly Page Page;

        protected GameTest()
        {
            // Start clears the static CompositionTarget, Storyboard and Dispatcher state that all
            // tests share, which is why tests run one at a time.
            Plugin = Plugin.Start<App>(Output);
            Page = (Page)Plugin.Application.RootVisual;
        }

        /// <summary> the player's input, one command a line </summary>
        protected void Do(params string[] lines)
        {
            foreach (string line in lines)
                Plugin.Do(line);
        }

        protected string Screen()
        {
            // Emptied first so the result holds only this listing.
            Output.GetStringBuilder().Clear();
            Plugin.Do("screen");
            return Output.ToString();
        }

        /// <summary> one of the layers that Page puts on its LayoutRoot </summary>
        protected T Part<T>()
        {
            return Page.LayoutRoot.Children.OfType<T>().Single();
        }

        /// <summary> a private step of the game's own, as the game itself takes it </summary>
        protected static void Call(object target, string method, params object[] arguments)
        {
            // Finds only non-public instance methods: a public one gives null here and a
            // NullReferenceException.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);
        }
    }
}
