// A stand-in of the Windows Phone SDK (Silverlight's System.Windows), for building and running
// the app on this machine: only the members that the app calls.
namespace System.Windows
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using Microsoft.Phone;

    /// <summary>
    /// The application. The last one created is the current one, and the thread that created it is
    /// the UI thread.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Current = this;
            this.UIThread = Thread.CurrentThread;
            this.Host = new SilverlightHost();
            this.ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal Thread UIThread { get; private set; }

        /// <summary>
        /// Loads the application's XAML.
        /// </summary>
        protected void InitializeComponent()
        {
            XamlLoader.Load(this);
        }

        /// <summary>
        /// Raises UnhandledException and tells whether a handler handled it.
        /// </summary>
        internal bool OnUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception);
            var handler = this.UnhandledException;
            if (handler != null)
                handler(this, args);

            return args.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            this.ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public sealed class Deployment
    {
        private static readonly Deployment current = new Deployment();

        private Deployment()
        {
            this.Dispatcher = new Dispatcher();
        }

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher { get; private set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }

        public event RoutedEventHandler Loaded;

        internal void OnLoaded()
        {
            var handler = this.Loaded;
            if (handler != null)
                handler(this, new RoutedEventArgs());
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class DependencyProperty
    {
        /// <summary>
        /// Stands for "no value" where a value is expected.
        /// </summary>
        public static readonly object UnsetValue = new object();
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            this.Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Data
{
    using System.Globalization;

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Threading
{
    using System.Collections.Concurrent;
    using System.Threading;

    /// <summary>
    /// Queues work for the UI thread; the queue runs when it is pumped, on the pumping thread.
    /// </summary>
    public sealed class Dispatcher
    {
        private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

        /// <summary>
        /// Tells whether the calling thread is the one that created the current application.
        /// </summary>
        public bool CheckAccess()
        {
            var application = Application.Current;
            return application != null && application.UIThread == Thread.CurrentThread;
        }

        public void BeginInvoke(Action a)
        {
            this.queue.Enqueue(a);
        }

        public void BeginInvoke(Delegate d, params object[] args)
        {
            this.queue.Enqueue(() => d.DynamicInvoke(args));
        }

        /// <summary>
        /// Runs the queued work, in order, until the queue is empty.
        /// </summary>
        internal void Pump()
        {
            Action a;
            while (this.queue.TryDequeue(out a))
            {
                a();
            }
        }
    }
}
