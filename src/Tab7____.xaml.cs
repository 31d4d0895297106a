/*
 * Hosts four chart views, GType1 to GType4, and keeps them fed with one shared date window.
 * DataLoad must run after mainWindow is set and sets flag to 1. Until then, slider changes and the
 * Loaded reload do nothing. DataLoad reads the span and the averaging switch from the profile,
 * works out the start index dayTracker.rp and the day count n日数, and passes them to the chart
 * chosen by GType. Later slider, combo and checkbox changes recompute or reuse those values and
 * route them to the same chart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Heart2
{
    /// <summary>
    /// Tab7.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab7 : UserControl
    {
		public MainWindow mainWindow;

		/// <summary>
		/// Holds combo.SelectedIndex. Each dispatch chain sends 0, 1 and 2 to GType1, GType2 and
		/// GType3, and any other value to GType4.
		/// </summary>
		private int GType = 0;
		private int flag = 0;
		private int avg = 0;
		private int n日数;
		public Tab7()
        {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
			if (mainWindow == null) return;
			dayTracker.slider1.Maximum = 6.0;
			// Reloads the type-4 chart with the current window and averaging once DataLoad has run.
			if (flag == 1) GType4.DataLoad(n日数, dayTracker.rp, avg);
        }

		public void DataLoad()
		{
			// Does nothing until GType1 has all three of tab7_1, tab7_2 and tab7_3 set.
			if (GType1.tab7_1 == null) return;
			if (GType1.tab7_2 == null) return;
			if (GType1.tab7_3 == null) return;
			GType1.mainWindow = mainWindow;
			GType2.mainWindow = mainWindow;
			GType3.mainWindow = mainWindow;
			GType4.mainWindow = mainWindow;

			avg = mainWindow.profile.ReadInt("分布図", "平均値", "0");
			check1.IsChecked = (avg == 1);
			dayTracker.span = mainWindow.profile.ReadInt("分布図", "期間", "1");

			// rp is today's index in logList, and the window starts n日数 entries before it. For
			// example, index 100 with n日数 30 gives a start of 70.
			int rp = mainWindow.BloodPresserLog.GetListPr(mainWindow.today);
			dayTracker.Arry = mainWindow.BloodPresserLog.logList;
			dayTracker.today = mainWindow.today;
			dayTracker.recMin = 0;
			dayTracker.recMax = rp;
			n日数 = DayTrackerK.dateCnt(mainWindow.today, -dayTracker.span, mainWindow.today);
			dayTracker.n日数 = n日数;
			dayTracker.rp = rp - n日数;

			dayTracker.IntialSet();
			if (GType == 0)
			{
				GType1.DataLoad(n日数, dayTracker.rp, avg);
			}
			else if (GType == 1)
			{
				GType2.DataLoad(n日数, dayTracker.rp, avg);
			}
			else if (GType == 2)
			{
				GType3.DataLoad(n日数, dayTracker.rp, avg);
			}
			else
			{
				GType4.DataLoad(n日数, dayTracker.rp,avg);
			}

			// The end index is the start plus n日数, clamped to the last log entry. With a start of
			// 70 and a 95-entry list, 100 becomes 94.
			rp = dayTracker.rp + n日数;
			if (rp >= mainWindow.BloodPresserLog.logList.Count)
			{
				rp = mainWindow.BloodPresserLog.logList.Count - 1;
			}
			textBlock.Text = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.ToShortDateString() + " ～" +
				mainWindow.BloodPresserLog.logList[rp].day.ToShortDateString();

			flag = 1;
		}

		private void DayTrackerG_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			// Ignores slider events raised before DataLoad has filled dayTracker.
			if (flag == 0) return;

			mainWindow.profile.WriteInt("分布図", "期間", dayTracker.span);
			n日数 = DayTrackerK.dateCnt(mainWindow.BloodPresserLog.logList[dayTracker.rp].day, dayTracker.span, mainWindow.today);
			int rp;
			// When dateCnt returns 0, the window is rebuilt from the calendar instead. It starts
			// the day after today minus span months, and n日数 becomes the whole days from there to
			// today.
			if (n日数 == 0)
            {
				rp = mainWindow.BloodPresserLog.GetListPr(mainWindow.today);
				DateTime now = mainWindow.today;
				DateTime past = now.AddMonths(-dayTracker.span);
				past = past.AddDays(1);

				dayTracker.rp = mainWindow.BloodPresserLog.GetListPr(past);
				TimeSpan period = now - past;
				n日数 = period.Days;
			}
			else
            {
				rp = dayTracker.rp + n日数;
			}
			if (rp >= mainWindow.BloodPresserLog.logList.Count)
			{
				rp = mainWindow.BloodPresserLog.logList.Count - 1;
			}
			textBlock.Text = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.ToShortDateString() + " ～" +
				mainWindow.BloodPresserLog.logList[rp].day.ToShortDateString();

			if (GType == 0)
			{
				GType1.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
			else if (GType == 1)
			{
				GType2.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
			else if (GType == 2)
			{
				GType3.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
			else
			{
				GType4.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
		}

		/// <summary>
		/// Returns while GType4s is still null, as during initialization. Otherwise it shows only
		/// the chosen chart and reloads it with the current window. The fourth choice also shows
		/// GType4s and calls MainWindow.DoEvents before loading.
		/// </summary>
		private void combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			if (GType4s == null) return;

			GType = combo.SelectedIndex;
			if (GType == 0)
			{
				GType1.Visibility = Visibility.Visible;
				GType2.Visibility = Visibility.Hidden;
				GType3.Visibility = Visibility.Hidden;
				GType4s.Visibility = Visibility.Hidden;
				GType4.Visibility = Visibility.Hidden;
				GType1.DataLoad(n日数, dayTracker.rp, avg);
			}
			else if (GType == 1)
			{
				GType1.Visibility = Visibility.Hidden;
				GType2.Visibility = Visibility.Visible;
				GType3.Visibility = Visibility.Hidden;
				GType4s.Visibility = Visibility.Hidden;
				GType4.Visibility = Visibility.Hidden;
				GType2.DataLoad(n日数, dayTracker.rp, avg);
			}
			else if (GType == 2)
			{
				GType1.Visibility = Visibility.Hidden;
				GType2.Visibility = Visibility.Hidden;
				GType3.Visibility = Visibility.Visible;
				GType4s.Visibility = Visibility.Hidden;
				GType4.Visibility = Visibility.Hidden;
				GType3.DataLoad(n日数, dayTracker.rp, avg);
			}
			else
			{
				GType1.Visibility = Visibility.Hidden;
				GType2.Visibility = Visibility.Hidden;
				GType3.Visibility = Visibility.Hidden;
				GType4s.Visibility = Visibility.Visible;
				GType4.Visibility = Visibility.Visible;
				MainWindow.DoEvents();
				GType4.DataLoad(n日数, dayTracker.rp, avg);
			}
		}

		/// <summary>
		/// Does nothing if the value did not change. Otherwise it stores the new avg in the profile
		/// and redraws through DayTrackerG_ValueChanged, keeping the current window.
		/// </summary>
		private void check1_Click(object sender, RoutedEventArgs e)
		{
			int n = 0;
			if (check1.IsChecked == true) n = 1;
			if (n == avg) return;

			avg = n;
			mainWindow.profile.WriteInt("分布図", "平均値", avg);
			if (GType == 0)
			{
				GType1.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
			else if (GType == 1)
			{
				GType2.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
			else if (GType == 2)
			{
				GType3.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
			else
			{
				GType4.DayTrackerG_ValueChanged(n日数, dayTracker.rp, avg);
			}
		}

	}
}
