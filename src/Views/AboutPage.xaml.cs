/*
 * About page. Its constructor fills the application bar with back, like and share buttons, and its
 * Loaded handler binds a new AboutPageContext. Back returns to the previous page, like opens the
 * store review task, and share opens the store detail task. The buttons are added from the
 * constructor, so each page instance gets them only once, even when Loaded fires again.
 */
namespace Shortcuts.Views
{
    using System;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Microsoft.Phone.Tasks;
    using Shortcuts.Globalization;
    using Shortcuts.ViewModels;

    public partial class AboutPage : PhoneApplicationPage
    {
        /// <summary>
        /// Holds exactly three buttons; the array's length sets how many are added to the bar.
        /// </summary>
        private ApplicationBarIconButton[] buttons = new ApplicationBarIconButton[3];

        /// <summary>
        /// 初始化 AboutPage.xaml。
        /// </summary>
        public AboutPage()
        {
            InitializeComponent();
            InitializeApplicationBarButtons();

            Loaded += OnPageLoaded;
        }

        /// <summary>
        /// AboutPage.xaml 加载完成后，赋于 DataBinding。
        /// </summary>
        /// <param name="sender">总是为当前页实例。</param>
        /// <param name="e">路由事件参数。</param>
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time the page is revisited, and each time the context is
            // replaced with a new instance.
            DataContext = new AboutPageContext();
        }

        /// <summary>
        /// 分类：评价按钮事件触发函数。
        /// </summary>
        /// <param name="sender">总是为 ApplicationBarIconButton 实例。</param>
        /// <param name="e">系统参数。</param>
        private void OnLikeIconButtonClick(object sender, EventArgs e)
        {
            var task = new Microsoft.Phone.Tasks.MarketplaceReviewTask();
            task.Show();
        }

        /// <summary>
        /// 分类：分享按钮事件触发函数。
        /// </summary>
        /// <param name="sender">总是为 ApplicationBarIconButton 实例。</param>
        /// <param name="e">系统参数。</param>
        private void OnShareIconButtonClick(object sender, EventArgs e)
        {
            // With no ContentIdentifier set, the detail task shows this app's own store page.
            var task = new Microsoft.Phone.Tasks.MarketplaceDetailTask();
            task.Show();
        }

        /// <summary>
        /// 分类：返回按钮事件触发函数。
        /// </summary>
        /// <param name="sender">总是为 ApplicationBarIconButton 实例。</param>
        /// <param name="e">系统参数。</param>
        private void OnBackIconButtonClick(object sender, EventArgs e)
        {
            // GoBack throws InvalidOperationException when CanGoBack is false.
            NavigationService.GoBack();
        }

        /// <summary>
        /// 初始化 IconButton。
        /// </summary>
        private void InitializeApplicationBarButtons()
        {
            buttons[0] = new ApplicationBarIconButton();
            buttons[0].Text = Localized.Get("back");
            buttons[0].IconUri = new System.Uri("/Images/back.png", System.UriKind.Relative);
            buttons[0].Click += OnBackIconButtonClick;

            buttons[1] = new ApplicationBarIconButton();
            buttons[1].Text = Localized.Get("like");
            buttons[1].IconUri = new System.Uri("/Images/like.png", System.UriKind.Relative);
            buttons[1].Click += OnLikeIconButtonClick;

            buttons[2] = new ApplicationBarIconButton();
            buttons[2].Text = Localized.Get("share");
            buttons[2].IconUri = new System.Uri("/Images/share.png", System.UriKind.Relative);
            buttons[2].Click += OnShareIconButtonClick;

            // The order of the array is the order on the bar: back, like, share.
            for (int i = 0; i < buttons.Length; i++)
            {
                ApplicationBar.Buttons.Add(buttons[i]);
            }
        }
    }
}
