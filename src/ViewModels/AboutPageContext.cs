/*
 * Supplies localized text for an about page through three string properties that raise
 * PropertyChanged when their value changes, so a bound view refreshes. The constructor fills all
 * three with Globalization.Localized.Get using fixed keys; no listener can be subscribed yet, so
 * those first assignments raise no event.
 */
using System.ComponentModel;

namespace Shortcuts.ViewModels
{
    public class AboutPageContext : INotifyPropertyChanged
    {
        private string title;
        private string about;
        private string aboutContent;

        public AboutPageContext()
        {
            this.Title = Globalization.Localized.Get("SHORTCUTS");
            this.About = Globalization.Localized.Get("about");
            this.AboutContent = Globalization.Localized.Get("about content");
        }

        public string Title
        {
            get { return this.title; }
            set
            {
                // string's != compares by value, so setting equal text does nothing and raises no
                // change event.
                if (this.title != value)
                {
                    this.title = value;
                    this.NotifyPropertyChanged("Title");
                }
            }
        }

        public string About
        {
            get { return this.about; }
            set
            {
                if (this.about != value)
                {
                    this.about = value;
                    this.NotifyPropertyChanged("About");
                }
            }
        }

        public string AboutContent
        {
            get { return this.aboutContent; }
            set
            {
                if (this.aboutContent != value)
                {
                    this.aboutContent = value;
                    this.NotifyPropertyChanged("AboutContent");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string property)
        {
            // Copying the delegate to a local before the null test means a handler removed between
            // the test and the call cannot leave a null to invoke.
            var changed = this.PropertyChanged;
            if (changed != null)
                changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
