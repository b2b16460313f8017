/*
 * Page that binds a new HomePageContext on each Loaded and owns an application bar with one unpin
 * button and an about menu item. Unpin deletes every active tile that maps to a value other than
 * Settings.All, then rebinds the context. The menu item navigates to AboutPage.
 */
namespace Shortcuts.Views
{
    using System;
    using System.Windows;
    using Common;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Shortcuts.Globalization;
    using Shortcuts.ViewModels;

    public partial class Home : PhoneApplicationPage
    {
        /// <summary>
        /// IconButton 数组。
        /// </summary>
        private ApplicationBarIconButton[] buttons;

        /// <summary>
        /// 绑定对象实例。
        /// </summary>
        private HomePageContext Context
        {
            get
            {
                return DataContext as HomePageContext;
            }
        }

        /// <summary>
        /// 页类的实例初始化。
        /// </summary>
        public Home()
        {
            InitializeComponent();

            // The application bar is built in Loaded rather than here, so
            // InitializeApplicationBarButtons has to tolerate being called again.
            Loaded += OnPageLoaded;
        }

        /// <summary>
        /// Loaded 事件函数，完成 DataBinding 和 更新数据。
        /// </summary>
        /// <param name="sender">总是为当前页实例。</param>
        /// <param name="e">路由事件参数。</param>
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the page is shown again, for example after returning from
            // AboutPage. The null check in InitializeApplicationBarButtons keeps the bar from
            // gaining duplicate items.
            InitializeApplicationBarButtons();

            DataContext = new HomePageContext();
        }

        /// <summary>
        /// 卸载按钮函数。
        /// </summary>
        /// <param name="sender">总是为 ApplicationBarIconButton 实例。</param>
        /// <param name="e">系统路由参数。</param>
        private void OnUnpinIconButtonClick(object sender, EventArgs e)
        {
            // Tiles enumerates a dictionary built before the loop starts, so deleting shell tiles
            // inside it does not change the collection being iterated.
            foreach (Tile tile in TileHelper.Tiles)
            {
                // Settings.All stands for tiles whose URI has no settings query, and Delete would
                // reject those with NotSupportedException.
                if (tile.Settings != Settings.All)
                {
                    tile.Delete();
                }
            }

            // A new context enables the pin buttons again, as OnPageLoaded's does.
            this.DataContext = new HomePageContext();
        }

        /// <summary>
        /// 关于函数。
        /// </summary>
        /// <param name="sender">总是为 ApplicationBarMenuItem 实例。</param>
        /// <param name="e">系统路由参数。</param>
        private void OnAboutMenuClick(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Views/AboutPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// 初始化 IconButton。
        /// </summary>
        private void InitializeApplicationBarButtons()
        {
            // Non-null after the first call, so a later Loaded returns here without adding items.
            if (buttons != null)
            {
                return;
            }

            buttons = new ApplicationBarIconButton[] { 
                new ApplicationBarIconButton() }; 

            buttons[0].Text = Localized.Get("unpin");
            buttons[0].IconUri = new System.Uri("/Images/unpin.png", System.UriKind.Relative);
            buttons[0].Click += OnUnpinIconButtonClick;

            foreach (var button in buttons)
            {
                this.ApplicationBar.Buttons.Add(button);
            }

            var about = new ApplicationBarMenuItem();
            about.Text = Localized.Get("about");
            about.Click += OnAboutMenuClick;

            this.ApplicationBar.MenuItems.Add(about);
        }
    }
}
