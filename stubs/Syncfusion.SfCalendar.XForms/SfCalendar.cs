// Stand-in for Syncfusion.SfCalendar.XForms (not served here): written from the app's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    public enum SelectionMode { SingleSelection }
    public enum ViewMode { MonthView }

    // An event shown under a day; the app subclasses it and raises OnPropertyChanged itself.
    public class CalendarInlineEvent : INotifyPropertyChanged
    {
        string subject;
        DateTime startTime, endTime;
        Color color;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Subject { get => subject; set { subject = value; OnPropertyChanged(nameof(Subject)); } }
        public DateTime StartTime { get => startTime; set { startTime = value; OnPropertyChanged(nameof(StartTime)); } }
        public DateTime EndTime { get => endTime; set { endTime = value; OnPropertyChanged(nameof(EndTime)); } }
        public Color Color { get => color; set { color = value; OnPropertyChanged(nameof(Color)); } }

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public class CalendarEventCollection : ObservableCollection<CalendarInlineEvent> { }

    public class InlineItemTappedEventArgs : EventArgs
    {
        public InlineItemTappedEventArgs(CalendarInlineEvent inlineEvent) { InlineEvent = inlineEvent; }
        public CalendarInlineEvent InlineEvent { get; }
    }

    // A headless month calendar. TapDate and RaiseInlineItemTapped are the hooks a host or test calls
    // in place of a finger: the first selects a day and returns the events listed under it, the
    // second taps one of those events.
    public class SfCalendar : View
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(
            nameof(DataSource), typeof(CalendarEventCollection), typeof(SfCalendar));

        public CalendarEventCollection DataSource { get => (CalendarEventCollection)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public SelectionMode SelectionMode { get; set; }
        public ViewMode ViewMode { get; set; }
        public bool ShowInlineEvents { get; set; }
        public bool ShowNavigationButtons { get; set; }
        public DateTime? SelectedDate { get; private set; }

        public event EventHandler<InlineItemTappedEventArgs> InlineItemTapped;

        public IReadOnlyList<CalendarInlineEvent> TapDate(DateTime date)
        {
            SelectedDate = date.Date;
            if (!ShowInlineEvents || DataSource == null)
                return Array.Empty<CalendarInlineEvent>();
            // An event without an end (or ending before it starts) is listed on its start day only.
            return DataSource.Where(e => e.StartTime.Date <= date.Date && date.Date <= (e.EndTime > e.StartTime ? e.EndTime : e.StartTime).Date)
                .OrderBy(e => e.StartTime).ToList();
        }

        public void RaiseInlineItemTapped(CalendarInlineEvent inlineEvent)
        {
            if (SelectedDate == null || !TapDate(SelectedDate.Value).Contains(inlineEvent))
                throw new InvalidOperationException("The event is not listed under the selected day.");
            InlineItemTapped?.Invoke(this, new InlineItemTappedEventArgs(inlineEvent));
        }
    }
}
