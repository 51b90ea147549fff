using System.Windows.Controls;

namespace garbeLio
{
    /// <summary>
    /// Base of every wizard page. The hosting View hands in the delegates of its Next, Back and
    /// Cancel buttons and shows the button state the page sets.
    /// </summary>
    public class ViewBase : ContentControl
    {
        public delegate void onNextClick();
        public delegate void onBackClick();
        public delegate void onCancelClick();

        internal onNextClick _onNext;
        internal onBackClick _onBack;
        internal onCancelClick _onCancel;

        /// <summary>
        /// The frame the page is shown in, null until it is hosted.
        /// </summary>
        internal View _view;

        internal bool _nextEnabled = true;
        internal bool _backEnabled = true;
        internal bool _cancelEnabled = true;

        /// <summary>
        /// Called by the View once the page is shown.
        /// </summary>
        public virtual void Init()
        {
        }

        public virtual void Next()
        {
            _onNext?.Invoke();
        }

        public virtual void Back()
        {
            _onBack?.Invoke();
        }

        public virtual void Cancel()
        {
            _onCancel?.Invoke();
        }

        /// <summary>
        /// The state is kept by the page, so it may be set before the page is hosted; calls from
        /// worker threads are marshalled to the UI thread.
        /// </summary>
        public void SetButtonsEnable(bool next, bool back, bool cancel)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => SetButtonsEnable(next, back, cancel));
                return;
            }

            _nextEnabled = next;
            _backEnabled = back;
            _cancelEnabled = cancel;
            _view?.UpdateButtons();
        }
    }
}
