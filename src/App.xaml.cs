/*
 * Application class. Its constructor hooks the unhandled-exception handler, loads the XAML, then
 * builds the root frame, and under a debugger turns on the frame-rate counter and disables idle
 * detection. The frame is created at start but becomes RootVisual only after its first completed
 * navigation. Failed navigations and unhandled exceptions break into an attached debugger.
 */
namespace Shortcuts
{
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;

    public partial class App : Application
    {
        /// <summary>
        /// Set once InitializePhoneApplication has run, so a second call leaves the existing
        /// RootFrame and its handlers untouched.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 全局的未捕获异常处理程序
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            this.InitializeComponent();

            // 特定于手机的初始化
            this.InitializePhoneApplication();

            // 调试时显示图形剖析信息。
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 显示当前帧速率计数器。
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 调试时禁用应用程序空闲检测。
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        // 在应用程序启动时放置应用程序代码(如访问许可证数据库)，
        // 该事件在用户第一次执行启动应用程序时发生
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            
        }

        // 在激活应用程序时放置应用程序代码(如重新开始访问许可证)，
        // 该事件在应用程序从墓碑恢复的激活过程中发生
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            
        }

        // 在取消激活应用程序时放置应用程序代码(如保存应用程序状态)，
        // 该事件在应用程序进入墓碑状态时发生
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            
        }

        // 在应用程序关闭时放置应用程序代码(如保存用户数据)，
        // 该事件在应用程序退出时发生
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Outside a debugger a failed navigation is not acted on here, and e.Handled stays
            // unchanged.
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // 如果遇到未捕获的异常，请转到调试程序
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
        }

        private void InitializePhoneApplication()
        {
            // Guards against creating a second frame and subscribing its handlers twice.
            if (phoneApplicationInitialized)
                return;

            // 创建框架但不将它设置为 RootVisual; 允许启动屏幕保持活动状态。
            RootFrame = new PhoneApplicationFrame();
            // CompleteInitializePhoneApplication runs on the first Navigated event and then
            // unsubscribes itself, so the frame is assigned only once.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // RootVisual is assigned only when it differs, so a frame already in place is not set
            // again.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Detaching here means later navigations never touch RootVisual.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
