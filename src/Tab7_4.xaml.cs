/*
 * Passes one day range, start and averaging flag to three child charts and redraws them with
 * Display alone, without the ReCal step that Tab7_3 takes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
	// 平均　最高最低圧・脈圧
	public partial class Tab7_4 : UserControl
	{
		public Tab7_4()
		{
			InitializeComponent();
		}

		public MainWindow mainWindow = null;

		/// <summary>
		/// Stays 0 until DataLoad finishes, so earlier DayTrackerG_ValueChanged calls, which would
		/// reach the charts before they have mainWindow, are ignored.
		/// </summary>
		int flag = 0;

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if(tab7_01 == null) return;
			//--- 
			tab7_01.mainWindow = this.mainWindow;
			tab7_02.mainWindow = this.mainWindow;
			tab7_03.mainWindow = this.mainWindow;
		}

		public void DataLoad(int n日数, int rp, int avg)
		{
			if(tab7_01 == null) return;
			if(tab7_02 == null) return;
			if(tab7_03 == null) return;
			tab7_01.mainWindow = this.mainWindow;
			tab7_01.startRp	  = rp;
			tab7_01.n日数		  = n日数;
			tab7_01.avgFlag	  = avg;
			tab7_01.Display();
			tab7_02.mainWindow = this.mainWindow;
			tab7_02.startRp	  = rp;
			tab7_02.n日数		  = n日数;
			tab7_02.avgFlag	  = avg;
			tab7_02.Display();
			tab7_03.mainWindow = this.mainWindow;
			tab7_03.startRp	  = rp;
			tab7_03.n日数		  = n日数;
			tab7_03.avgFlag	  = avg;
			tab7_03.Display();
			flag = 1;
		}

		public void DayTrackerG_ValueChanged(int n日数, int rp, int avg)
		{
			if(flag == 0) return;
			//---
			tab7_01.n日数 = n日数;
			tab7_01.startRp = rp;
			tab7_01.avgFlag = avg;
			tab7_01.Display();
			//---
			tab7_02.n日数 = n日数;
			tab7_02.startRp = rp;
			tab7_02.avgFlag = avg;
			tab7_02.Display();
			//---
			tab7_03.n日数 = n日数;
			tab7_03.startRp = rp;
			tab7_03.avgFlag = avg;
			tab7_03.Display();
		}


	}
}
