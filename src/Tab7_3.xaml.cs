/*
 * Drives six child charts in two groups: tab7_01, tab7_11 and tab7_21 use the range keys under
 * 平均圧, and tab7_02, tab7_12 and tab7_22 use the keys under 脈圧. DataLoad reads each group's saved
 * width and start, hands them and the day range to the charts, and calls ReCal then Display. The
 * middle chart of each group is filled only when f朝昼晩 is set; otherwise its canvas is cleared, and
 * the first group also collapses grid columns 3 and 4. The tracker handlers change the range, save
 * it and redraw, while DayTrackerG_ValueChanged recounts.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Heart2
{
	// 平均　最高最低圧・脈圧
	public partial class Tab7_3:UserControl
	{
		public Tab7_3()
		{
			InitializeComponent();
		}

		public MainWindow mainWindow = null;

		/// <summary>
		/// Becomes 1 only at the end of DataLoad, and the handlers do nothing before that, so
		/// tracker changes made while loading are ignored.
		/// </summary>
		int flag=0;

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if(tab7_01 == null) return;
			//--- 
			tab7_01.mainWindow = this.mainWindow;
			tab7_02.mainWindow = this.mainWindow;
			tab7_11.mainWindow = this.mainWindow;
			tab7_12.mainWindow = this.mainWindow;
			tab7_21.mainWindow = this.mainWindow;
			tab7_22.mainWindow = this.mainWindow;
		}

		public void DataLoad(int n日数,int rp,int avg)
		{
			if(tab7_01 == null) return;
			if(tab7_02 == null) return;
			if(tab7_11 == null) return;
			if(tab7_12 == null) return;
			if(tab7_21 == null) return;
			if(tab7_22 == null) return;
			//--- 
			tab7_01.mainWindow = this.mainWindow;
			// グラフ最高最低圧範囲
			int x1 = mainWindow.profile.ReadInt("棒グラフ2", "平均圧横幅", "16");
			int y1 = mainWindow.profile.ReadInt("棒グラフ2", "平均圧下端", "15");
			tab7_01.startRp = rp;
			tab7_01.n日数 = n日数;
			tab7_01.avgFlag = avg;
			tab7_01.n横幅 = x1;
			//---
			int nx = 32, ny = 12;
			// Start columns range from 12 up to 32, or 33 when cs最高血圧.Max is not a multiple of 5,
			// so the tracker maximum is 20 or 21.
			if((MainWindow.cs最高血圧.Max % 5) != 0) nx++;
			scaleTracker1.Maximum = nx - ny;
			scaleTracker1.Value = x1;
			//--- 
			tab7_01.n下端 = y1;
			tab7_01.ReCal();
			tab7_01.Display();
			//---
			if(mainWindow.f朝昼晩)
			{
				grid.ColumnDefinitions[3].Width = new GridLength(1, GridUnitType.Star);
				grid.ColumnDefinitions[4].Width = new GridLength(10);
				tab7_11.mainWindow = this.mainWindow;
				tab7_11.startRp = rp;
				tab7_11.n日数 = n日数;
				tab7_11.avgFlag = avg;
				tab7_11.n横幅 = x1;
				tab7_11.n下端 = y1;
				tab7_11.ReCal();
				tab7_11.Display();
			}
			else
			{
				grid.ColumnDefinitions[3].Width = new GridLength(0);
				grid.ColumnDefinitions[4].Width = new GridLength(0);
				tab7_11.canvas2.Children.Clear();
			}

			tab7_21.mainWindow = this.mainWindow;
			tab7_21.startRp = rp;
			tab7_21.n日数 = n日数;
			tab7_21.avgFlag = avg;
			tab7_21.n横幅 = x1;
			tab7_21.n下端 = y1;
			tab7_21.ReCal();
			tab7_21.Display();

			//--- 
			tab7_02.mainWindow = this.mainWindow;
			// グラフ脈圧範囲
			x1 = mainWindow.profile.ReadInt("棒グラフ2", "脈圧横幅", "12");
			y1 = mainWindow.profile.ReadInt("棒グラフ2", "脈圧下端", "5");
			tab7_02.startRp = rp;
			tab7_02.n日数 = n日数;
			tab7_02.avgFlag = avg;
			//---
			nx = (MainWindow.cs最低血圧.Max / 5);
			if((MainWindow.cs最低血圧.Max % 5) != 0) nx++;
			ny = 2;
			scaleTracker2.Maximum = nx - ny;
			//--- 
			tab7_02.n横幅 = x1;
			scaleTracker2.Value = x1;
			tab7_02.n下端 = y1;
			tab7_02.ReCal();
			tab7_02.Display();
			//---
			if(mainWindow.f朝昼晩)
			{
				tab7_12.mainWindow = this.mainWindow;
				tab7_12.startRp = rp;
				tab7_12.n日数 = n日数;
				tab7_12.avgFlag = avg;
				tab7_12.n横幅 = x1;
				tab7_12.n下端 = y1;
				tab7_12.ReCal();
				tab7_12.Display();
			}
			else
			{
				tab7_12.canvas2.Children.Clear();
			}
			
			tab7_22.mainWindow = this.mainWindow;
			tab7_22.startRp = rp;
			tab7_22.n日数 = n日数;
			tab7_22.avgFlag = avg;
			tab7_22.n横幅 = x1;
			tab7_22.n下端 = y1;
			tab7_22.ReCal();
			tab7_22.Display();
			//--- 
			flag = 1;
		}

		/// <summary>
		/// The sign of e.NewValue picks the action. With 0, the width comes from the tracker and is
		/// saved, and the start is pulled back so start + width stays within nz: with nz = 32 and
		/// start 15, width 20 gives 35, so the start becomes 12. A negative value raises the start
		/// by one column and a positive value lowers it, each refused with a beep at nz or nw.
		/// </summary>
		private void ScaleTracker1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			if(flag == 0) return;
			if(tab7_01 == null) return;
			if(mainWindow		== null) return;
			int nx = tab7_01.n横幅;
			int ny = tab7_01.n下端;
			//---
			int nz = 32;
			if((MainWindow.cs最高血圧.Max % 5) != 0) nz++;
			int nw = 12;
			//---
			if(e.NewValue == 0)
			{
				// ネゲート値変更
				nx = (int)scaleTracker1.Value;
				mainWindow.profile.WriteInt("棒グラフ2", "平均圧横幅", (int)this.scaleTracker1.Value);
				// 拡張右方向の処理
				if((ny + nx) >= nz)
				{
					ny = nz - nx;
					mainWindow.profile.WriteInt("棒グラフ2", "平均圧下端", ny);
				}
			}
			else if(e.NewValue < 0)
			{
				// 右方向
				if((ny + nx) < nz)
				{
					ny++;
					mainWindow.profile.WriteInt("棒グラフ2", "平均圧下端", ny);
				}
				else MainWindow.ErrBeep();
			}
			else
			{
				// 拡張左方向
				if(ny > nw)
				{
					ny--;
					mainWindow.profile.WriteInt("棒グラフ2", "平均圧下端", ny);
				}
				else MainWindow.ErrBeep();
			}
			// Only Display is needed, since moving the range does not change the counts.
			tab7_01.n横幅 = nx;
			tab7_01.n下端 = ny;
			tab7_01.Display();
			if(mainWindow.f朝昼晩)
			{
				tab7_11.n横幅 = nx;
				tab7_11.n下端 = ny;
				tab7_11.Display();
			}
			tab7_21.n横幅 = nx;
			tab7_21.n下端 = ny;
			tab7_21.Display();
		}

		/// <summary>
		/// Same scheme as ScaleTracker1_ValueChanged, bounded by cs最低血圧.Max/5 rounded up and a
		/// floor of 2.
		/// </summary>
		private void ScaleTracker2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			if(flag == 0) return;
			if(tab7_02 == null) return;
			if(mainWindow   == null) return;
			int nx = tab7_02.n横幅;
			int ny = tab7_02.n下端;
			//---
			int nz = MainWindow.cs最低血圧.Max / 5;
			if((MainWindow.cs最低血圧.Max % 5) != 0) nz++;
			int nw = 2;
			//---
			if(e.NewValue == 0)
			{
				// ネゲート値変更
				nx = (int)scaleTracker2.Value;
				mainWindow.profile.WriteInt("棒グラフ2", "脈圧横幅", (int)this.scaleTracker2.Value);
				// 拡張右方向の処理
				if((ny + nx) >= nz)
				{
					ny = nz - nx;
					mainWindow.profile.WriteInt("棒グラフ2", "脈圧下端", ny);
				}
			}
			else if(e.NewValue < 0)
			{
				// 右方向
				if((ny + nx) < nz)
				{
					ny++;
					mainWindow.profile.WriteInt("棒グラフ2", "脈圧下端", ny);
				}
				else MainWindow.ErrBeep();
			}
			else
			{
				// 拡張左方向
				if(ny > nw)
				{
					ny--;
					mainWindow.profile.WriteInt("棒グラフ2", "脈圧下端", ny);
				}
				else MainWindow.ErrBeep();
			}
			tab7_02.n横幅 = nx;
			tab7_02.n下端 = ny;
			tab7_02.Display();
			if(mainWindow.f朝昼晩)
			{
				tab7_12.n横幅 = nx;
				tab7_12.n下端 = ny;
				tab7_12.Display();
			}
			tab7_22.n横幅 = nx;
			tab7_22.n下端 = ny;
			tab7_22.Display();
		}

		/// <summary>
		/// The day range or averaging mode changed, so each active chart recounts with ReCal before
		/// redrawing.
		/// </summary>
		public void DayTrackerG_ValueChanged(int n日数,int rp,int avg)
		{
			if(flag == 0) return;
			//---
			tab7_01.n日数 = n日数;
			tab7_01.startRp = rp;
			tab7_01.avgFlag = avg;
			tab7_01.ReCal();
			tab7_01.Display();
			if(mainWindow.f朝昼晩)
			{
				tab7_11.n日数 = n日数;
				tab7_11.avgFlag = avg;
				tab7_11.startRp = rp;
				tab7_11.ReCal();
				tab7_11.Display();
			}
			tab7_21.n日数 = n日数;
			tab7_21.avgFlag = avg;
			tab7_21.startRp = rp;
			tab7_21.ReCal();
			tab7_21.Display();
			//--- 
			tab7_02.n日数 = n日数;
			tab7_02.avgFlag = avg;
			tab7_02.startRp = rp;
			tab7_02.ReCal();
			tab7_02.Display();
			if(mainWindow.f朝昼晩)
			{
				tab7_12.n日数 = n日数;
				tab7_12.avgFlag = avg;
				tab7_12.startRp = rp;
				tab7_12.ReCal();
				tab7_12.Display();
			}
			tab7_22.n日数 = n日数;
			tab7_22.avgFlag = avg;
			tab7_22.startRp = rp;
			tab7_22.ReCal();
			tab7_22.Display();
		}
  }
}
