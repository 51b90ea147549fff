using System.Windows;
using System.Windows.Controls;

namespace garbeLio
{
    /// <summary>
    /// Wizard frame: the page with Next, Back and Cancel buttons below it. A button whose delegate
    /// is null is hidden.
    /// </summary>
    public class View : DockPanel
    {
        private ViewBase _page;
        private Button _btnNext = new Button() { Content = "Next", MinWidth = 80, Margin = new Thickness(5) };
        private Button _btnBack = new Button() { Content = "Back", MinWidth = 80, Margin = new Thickness(5) };
        private Button _btnCancel = new Button() { Content = "Cancel", MinWidth = 80, Margin = new Thickness(5) };

        public View(ViewBase page, ViewBase.onNextClick onNext, ViewBase.onBackClick onBack, ViewBase.onCancelClick onCancel)
        {
            _page = page;

            // A page shown again (the busy page) is taken out of its previous frame first.
            Panel oldParent = page.Parent as Panel;
            if (oldParent != null)
            {
                oldParent.Children.Remove(page);
            }
            page._view = this;
            page._onNext = onNext;
            page._onBack = onBack;
            page._onCancel = onCancel;

            _btnNext.Visibility = onNext == null ? Visibility.Collapsed : Visibility.Visible;
            _btnBack.Visibility = onBack == null ? Visibility.Collapsed : Visibility.Visible;
            _btnCancel.Visibility = onCancel == null ? Visibility.Collapsed : Visibility.Visible;
            _btnNext.Click += (s, e) => _page.Next();
            _btnBack.Click += (s, e) => _page.Back();
            _btnCancel.Click += (s, e) => _page.Cancel();

            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(_btnBack);
            buttons.Children.Add(_btnNext);
            buttons.Children.Add(_btnCancel);
            SetDock(buttons, Dock.Bottom);
            Children.Add(buttons);
            Children.Add(page);

            UpdateButtons();
            Loaded += onLoaded;
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= onLoaded;
            _page.Init();
        }

        /// <summary>
        /// Shows the enable state the page has set.
        /// </summary>
        internal void UpdateButtons()
        {
            _btnNext.IsEnabled = _page._nextEnabled;
            _btnBack.IsEnabled = _page._backEnabled;
            _btnCancel.IsEnabled = _page._cancelEnabled;
        }
    }
}
