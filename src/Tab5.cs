/*
 * A WPF user control that arranges three long-term graphs (tab5_1 captioned 血圧, tab5_2 captioned
 * 脈拍数, tab5_3 captioned 体重) under one shared day tracker and keeps their settings in
 * mainWindow.profile. DataLoad picks the graph layout from the profile and sets the shared record
 * pointer rp from BloodPresserLog.logList. It then configures and draws each graph in its own try
 * block, so a failure in one still lets the others load. The tracker and button handlers change
 * spans, lower bounds or modes, write them back to the profile and redraw. While DataLoad runs,
 * flag is 0, so tracker events fired by its value assignments return early.
 */
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
	/// <summary>
	/// tab5 長期グラフ.xaml の相互作用ロジック
	/// </summary>
	public partial class Tab5 : UserControl
	{
		/// <summary>
		/// Must be assigned before DataLoad runs, because DataLoad passes it on to each graph. The
		/// scale tracker handlers return early while it is null, but the day tracker and button
		/// handlers do not check it.
		/// </summary>
		public MainWindow mainWindow;
		/// <summary>
		/// Stays 0 while DataLoad assigns tracker values, so their ValueChanged handlers neither
		/// write the profile nor redraw half-configured graphs. It becomes 1 at the end of
		/// DataLoad, even if a section's exception was caught.
		/// </summary>
		private int flag;

		public Tab5()
		{
			InitializeComponent();
		}


	//	外部からのデータロード

		// f=1 期間変更等,  0 日付移動
		public void DataLoad(int f)
		{
			flag = 0;
			tab5_1.mainWindow = this.mainWindow;
			// Mode 0 shows tab5_2 alone under tab5_1, mode 1 shows tab5_3 alone, and any other
			// value shows both. When no value is stored, the default is 1.
			int n表示モード = this.mainWindow.profile.ReadInt("サブ", "長期グラフ種類", "1");
			if(n表示モード == 0)
			{
				this.grid1.RowDefinitions[1].Height = new GridLength(25, GridUnitType.Star);
				this.grid1.RowDefinitions[2].Height = new GridLength(10, GridUnitType.Star);
				// A zero-pixel row lets the hidden tab5_3 take no space, and BMI is switched off
				// on tab5_2.
				this.grid1.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
				this.tab5_2.Visibility = Visibility.Visible;
				this.tab5_3.Visibility = Visibility.Hidden;
				this.button3.Visibility = Visibility.Hidden;
				this.tab5_2.BMI表示 = false;
			}
			else if( n表示モード == 1 )
			{ 
				this.grid1.RowDefinitions[1].Height = new GridLength(25, GridUnitType.Star);
				this.grid1.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
				this.grid1.RowDefinitions[3].Height = new GridLength(10, GridUnitType.Star);
				this.tab5_2.Visibility = Visibility.Hidden;
				this.tab5_3.Visibility = Visibility.Visible;
			}
			else
			{
				this.grid1.RowDefinitions[1].Height = new GridLength(20, GridUnitType.Star);
				this.grid1.RowDefinitions[2].Height = new GridLength(8, GridUnitType.Star);
				this.grid1.RowDefinitions[3].Height = new GridLength(8, GridUnitType.Star);
				this.tab5_2.Visibility = Visibility.Visible;
				this.tab5_3.Visibility = Visibility.Visible;
			}

			// The BMI button is offered only when the sub input type is 0 and BMI is enabled under
			// サブ. The graph's own BMI toggle is then read separately from the グラフ2 key.
			if( n表示モード == 1 || n表示モード == 2 )
			{
				int n = this.mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
				if(n == 0)
				{
					if (this.mainWindow.profile.ReadBool("サブ", "BMI表示", true) == true)
					{
                        this.button3.Visibility = Visibility.Visible;
                        this.tab5_3.d身長 = this.mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
                        this.tab5_3.BMI表示 = this.mainWindow.profile.ReadBool("グラフ2", "BMI表示", true);
                    }
                    else
                    {
                        this.tab5_3.BMI表示 = false;
	                    this.button3.Visibility = Visibility.Hidden;
                    }
				}
				else
				{
					this.button3.Visibility = Visibility.Hidden;
					this.tab5_3.BMI表示 = false;
				}
			}

	// 血圧
			try
			{	// 期間初期化
				this.dayTracker.span1 = this.mainWindow.profile.ReadInt("グラフ2", "期間", "4");
				this.dayTracker.slider2.Value = this.mainWindow.profile.ReadInt("グラフ2", "平均日数", "1");
				// The average is read back from the slider rather than the profile, so every graph
				// uses the value the tracker actually holds.
				this.tab5_1.n平均日数 = (int) this.dayTracker.slider2.Value;
				// 血圧初期化
				this.tab5_1.n血圧縦幅 = this.mainWindow.profile.ReadInt("グラフ2", "血圧縦幅", "16");
				this.scaleTracker1.Value = this.tab5_1.n血圧縦幅;
				this.tab5_1.n下端 = this.mainWindow.profile.ReadInt("グラフ2", "血圧下端", "15");

				// The period is span1 times 31 entries. With the default span1 of 4, n期間 is 124
				// and the window reads logList[rp] through logList[rp+124].
				int n期間= this.dayTracker.span1 *31;
				this.tab5_1.n日数 = n期間;
				// 初期表示
				int i = this.mainWindow.BloodPresserLog.GetListPr(this.mainWindow.today);
				
				this.dayTracker.Arry = this.mainWindow.BloodPresserLog.logList;
				this.dayTracker.recMin = 0 ;
				this.dayTracker.recMax = i;
				// rp is reset when it is still 0 or when f is 0 (a date move). The window then
				// ends at index i from GetListPr. For example, i=300 and n期間=124 give rp=177, so
				// the last index read is 301.
				if (this.dayTracker.rp == 0 || f==0)
				{	// NGの場合は本日までの最新版に
					this.dayTracker.rp = i - n期間 + 1;	
				}
				// rp+n期間+1 > Count means logList[rp+n期間] would fall outside the list. For example,
				// Count=310, n期間=124 and rp=190 give 315 > 310, so rp falls back to the latest
				// window.
				if (this.dayTracker.rp + n期間 + 1 > this.mainWindow.BloodPresserLog.logList.Count)
				{	// NGの場合は本日までの最新版に
					this.dayTracker.rp = i - n期間 + 1;	
				}
				// Called only after rp is final, so the tracker starts from the same position that
				// the graphs use.
				this.dayTracker.IntialSet();
				
				this.tab5_1.startRp = this.dayTracker.rp;
				// s1 is the day before the window's first entry, and s2 is the day of the entry
				// n期間 later. Both are saved with RP so the profile matches the window on screen.
				this.tab5_1.s1 = this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp].day.AddDays(-1);
				this.tab5_1.s2 = this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp + n期間].day;

				this.mainWindow.profile.WriteInt("グラフ2", "RP",this.dayTracker.rp);
				this.mainWindow.profile.WriteDate("グラフ2", "S1", this.tab5_1.s1);
				this.mainWindow.profile.WriteDate("グラフ2", "S2",this.tab5_1.s2);	
				
				// The 朝夜 key is shared by all three graphs, while 平均血圧 applies only to tab5_1.
				this.tab5_1.mode = this.mainWindow.profile.ReadInt("グラフ2", "朝夜", "0");
				this.tab5_1.mode2 = this.mainWindow.profile.ReadInt("グラフ2", "平均血圧", "0");

				this.tab5_1.Display();
			}
			catch(System.Exception err) 
			{
				// The exception text is cut to 1024 characters before it is shown.
				string s=err.ToString();
				if(s.Length >1024)
				{
					s = s.Substring(0,1024);
				}

				MessageBox.Show(s, "長期グラフ 血圧", MessageBoxButton.OK, MessageBoxImage.Error);
			}	

	// 脈拍
			try
			{	
				this.tab5_2.mainWindow = this.mainWindow;
				this.tab5_2.nSubG = 0;
				this.tab5_2.n平均日数 = (int) this.dayTracker.slider2.Value;
				// 脈拍初期化
				this.tab5_2.n体重縦幅 = this.mainWindow.profile.ReadInt("グラフ2", "脈拍縦幅", "9");
				this.tab5_2.n体重下端 = this.mainWindow.profile.ReadInt("グラフ2", "脈拍下端", "6");

				// The pulse range is counted in steps of 5, with the maximum rounded up and the
				// minimum rounded down. Max=183 and Min=32 give max=37 and min=6, so the slider
				// allows up to 31, and the limit is capped at 50.
				int max = MainWindow.cs心拍数.Max / 5;
				if (MainWindow.cs心拍数.Max % 5 != 0) max++;
				int min = MainWindow.cs心拍数.Min / 5;
				this.scaleTracker2.slider1.Maximum = max - min;
				if (max - min > 50) this.scaleTracker2.slider1.Maximum = 50;
				this.scaleTracker2.Value = this.tab5_2.n体重縦幅;

				this.tab5_2.mode = this.mainWindow.profile.ReadInt("グラフ2", "朝夜", "0");

				int n期間= this.dayTracker.span1 *31;
				this.tab5_2.n日数 = n期間;
				this.tab5_2.startRp = this.dayTracker.rp;
				this.tab5_2.s1=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp].day.AddDays(-1);
				// The index uses tab5_1.n日数, which DataLoad has already set to the same n期間.
				this.tab5_2.s2=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp+tab5_1.n日数].day;

				this.tab5_2.Display();
			}
			catch(System.Exception err)
			{
				string s=err.ToString();
				if(s.Length >1024)
				{
					s = s.Substring(0,1024);
				}
				MessageBox.Show(s, "長期グラフ 脈拍数", MessageBoxButton.OK, MessageBoxImage.Error);			
			}	

	// 体重
			try
			{
				this.tab5_3.mainWindow = this.mainWindow;
				// Type 0 sets nSubG to 1 with the 体重 keys, and any other type sets nSubG to 2 with
				// the その他 keys. scaleTracker3_ValueChanged later uses nSubG to pick which keys to
				// write.
				int nType = this.mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
				if(nType == 0)
				{
					this.tab5_3.nSubG = 1;
					this.tab5_3.n平均日数 = (int) this.dayTracker.slider2.Value;
					// 体重初期化
					this.tab5_3.n体重縦幅 = this.mainWindow.profile.ReadInt("グラフ2", "体重縦幅", "9");
					this.tab5_3.n体重下端 = this.mainWindow.profile.ReadInt("グラフ2", "体重下端", "120");
				}
				else
				{
					this.tab5_3.nSubG = 2;
					this.tab5_3.n平均日数 = (int) this.dayTracker.slider2.Value;
					// 体重初期化
					this.tab5_3.n体重縦幅 = this.mainWindow.profile.ReadInt("グラフ2", "その他縦幅", "9");
					this.tab5_3.n体重下端 = this.mainWindow.profile.ReadInt("グラフ2", "その他下端", "6");
				}

				// Both limits are doubled before the slider maximum is taken. Max=150 and Min=20
				// give 300-40=260, which is capped at 50.
				int max = MainWindow.cs体重.Max ;
				max *= 2;
				int min = MainWindow.cs体重.Min ;
				min *= 2;

				this.scaleTracker3.slider1.Maximum = max - min;
				if (max - min > 50) this.scaleTracker3.slider1.Maximum = 50;
				this.scaleTracker3.Value = this.tab5_3.n体重縦幅;

				this.tab5_3.mode = this.mainWindow.profile.ReadInt("グラフ2", "朝夜", "0");

				int n期間= this.dayTracker.span1 *31;
				this.tab5_3.n日数 = n期間;
				this.tab5_3.startRp = this.dayTracker.rp;
				this.tab5_3.s1 = this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp].day.AddDays(-1);
				this.tab5_3.s2 = this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp+tab5_1.n日数].day;

				this.tab5_3.Display();
			}
			catch(System.Exception err)
			{
				string s=err.ToString();
				if(s.Length >1024)
				{
					s = s.Substring(0,1024);
				}
				MessageBox.Show(s, "長期グラフ 体重", MessageBoxButton.OK, MessageBoxImage.Error);			
			}
			this.flag = 1;
		}



	//	イベント
		
		private void ScaleTracker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			if (this.flag == 0)
			{
				return;
			}

			if (this.mainWindow == null)
			{
				return;
			}

			// The upper limit is in steps of 5, rounded up: Max=250 gives 50, and Max=252 gives
			// 51.
			int max = MainWindow.cs最高血圧.Max / 5 ;
			if (MainWindow.cs最高血圧.Max % 5 != 0)
				max++ ;

			// NewValue acts as a signal. When it is 0, the span is taken from scaleTracker1.Value.
			// A positive value raises the lower bound by one, and a negative value lowers it by
			// one.
			if (e.NewValue == 0)
			{
				this.tab5_1.n血圧縦幅 = (int) this.scaleTracker1.Value;
				this.mainWindow.profile.WriteInt("グラフ2", "血圧縦幅", (int)this.scaleTracker1.Value);

				// Keeps the lower bound plus the span below max. With max=50, span=16 and a lower
				// bound of 40, the lower bound becomes 34 and is saved.
				if (this.tab5_1.n下端 + this.tab5_1.n血圧縦幅 >= max)
				{
					this.tab5_1.n下端 = max - this.tab5_1.n血圧縦幅;
					this.mainWindow.profile.WriteInt("グラフ2", "血圧下端", this.tab5_1.n下端);
				}
			}
			else if ( e.NewValue > 0 ) // 上下端を拡張
			{
				if (this.tab5_1.n下端 + this.tab5_1.n血圧縦幅 < max)
				{
					this.tab5_1.n下端++;
					this.mainWindow.profile.WriteInt("グラフ2", "血圧下端", this.tab5_1.n下端);
				}
				else
				{
					MainWindow.ErrBeep();
				}
			}
			else // 上下端を短縮
			{
				// The floor here is the fixed value 4, whereas the pulse and weight handlers use
				// the data minimum.
				if (this.tab5_1.n下端 > 4)
				{
					this.tab5_1.n下端--;
					this.mainWindow.profile.WriteInt("グラフ2", "血圧下端", this.tab5_1.n下端);
				}
				else
				{
					MainWindow.ErrBeep();
				}
			}
			// The graph is redrawn even after a beep, whereas the other two scale handlers return
			// without redrawing.
			this.tab5_1.Display();
		}


		private void ScaleTracker2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			if (this.flag == 0)
			{
				return;
			}

			if (this.mainWindow == null)
			{
				return;
			}

			int max = MainWindow.cs心拍数.Max / 5 ;
			if (MainWindow.cs心拍数.Max % 5 != 0)
				max++ ;

			// The lower bound is saved only at the end, on each path that changed or clamped it.
			int min = MainWindow.cs心拍数.Min / 5 ;

			if (e.NewValue == 0)
			{
				this.tab5_2.n体重縦幅 = (int) this.scaleTracker2.Value;
				this.mainWindow.profile.WriteInt("グラフ2", "脈拍縦幅", (int)this.scaleTracker2.Value);

				if (this.tab5_2.n体重下端 + this.tab5_2.n体重縦幅 >= max)
				{
					this.tab5_2.n体重下端 = max - this.tab5_2.n体重縦幅;
				}
			}
			else if (e.NewValue > 0) // 上下端を拡張
			{
				if (this.tab5_2.n体重下端 + this.tab5_2.n体重縦幅 < max)
				{
					this.tab5_2.n体重下端++;
				}
				else
				{
					MainWindow.ErrBeep();
					return ;
				}
			}
			else // 上下端を短縮
			{
				if (this.tab5_2.n体重下端 > min)
				{
					this.tab5_2.n体重下端--;
				}
				else
				{
					MainWindow.ErrBeep();
					return ;
				}
			}
			this.mainWindow.profile.WriteInt("グラフ2", "脈拍下端", this.tab5_2.n体重下端);
			this.tab5_2.Display();
		}


		private void scaleTracker3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			if (this.flag == 0)
			{
				return;
			}

			if (this.mainWindow == null)
			{
				return;
			}

			// The weight limits are rounded to steps of 5 and then scaled by 10. Max=123 gives 25
			// and then 250, and Min=42 gives 8 and then 80.
			int max = MainWindow.cs体重.Max / 5 ;
			if (MainWindow.cs体重.Max % 5 != 0)
				max++ ;
			int min = MainWindow.cs体重.Min / 5 ;
			max *= 10;
			min *= 10;

			if (e.NewValue == 0)
			{
				this.tab5_3.n体重縦幅 = (int) this.scaleTracker3.Value;

				// nSubG, set in DataLoad, decides whether the span goes to the 体重 key or the その他
				// key.
				if (this.tab5_3.nSubG == 1)
				{
					this.mainWindow.profile.WriteInt("グラフ2", "体重縦幅", (int)this.scaleTracker3.Value);
				}
				else
				{
					this.mainWindow.profile.WriteInt("グラフ2", "その他縦幅", (int)this.scaleTracker3.Value);
				}

				if (this.tab5_3.n体重下端 + this.tab5_3.n体重縦幅 >= max)
				{
					this.tab5_3.n体重下端 = max - this.tab5_3.n体重縦幅;
				}
			}
			else if (e.NewValue > 0) // 上下端を拡張
			{
				if (this.tab5_3.n体重下端 + this.tab5_3.n体重縦幅 < max)
				{
					this.tab5_3.n体重下端++;
				}
				else
				{
					MainWindow.ErrBeep();
					return ;
				}
			}
			else // 上下端を短縮
			{
				if (this.tab5_3.n体重下端 > min)
				{
					this.tab5_3.n体重下端--;
				}
				else
				{
					MainWindow.ErrBeep();
					return ;
				}
			}
			// The same nSubG choice applies to the lower bound key.
			if (this.tab5_3.nSubG == 1)
			{
				this.mainWindow.profile.WriteInt("グラフ2", "体重下端", this.tab5_3.n体重下端);
			}
			else
			{
				this.mainWindow.profile.WriteInt("グラフ2", "その他下端", this.tab5_3.n体重下端);
			}
			this.tab5_3.Display();
		}



		/// <summary>
		/// Saves the period, the average and RP, then recomputes each graph's window from the same
		/// rp. If rp+span1*31 goes past the end of logList, the indexer throws, and the message box
		/// reports it.
		/// </summary>
		private void DayTrackerH_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{	

			if(this.flag == 0)
			{
				return;
			}	
	
			try
			{
				this.mainWindow.profile.WriteInt("グラフ2", "期間", this.dayTracker.span1);
				this.mainWindow.profile.WriteInt("グラフ2", "平均日数",(int)this.dayTracker.slider2.Value);
				this.mainWindow.profile.WriteInt("グラフ2", "RP",this.dayTracker.rp);	

				//状態変更
				this.tab5_1.startRp = this.dayTracker.rp;
				this.tab5_1.n日数 = this.dayTracker.span1*31;
				this.tab5_1.s1=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp].day.AddDays(-1);
				this.tab5_1.s2=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp+tab5_1.n日数].day;
				this.tab5_1.n平均日数  = (int) this.dayTracker.slider2.Value;

				this.tab5_1.Display();

				this.tab5_2.startRp = this.dayTracker.rp;
				this.tab5_2.n日数 = this.dayTracker.span1*31;
				this.tab5_2.s1=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp].day.AddDays(-1);
				this.tab5_2.s2=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp+tab5_2.n日数].day;
				this.tab5_2.n平均日数 = (int) this.dayTracker.slider2.Value;

				this.tab5_2.Display();

				this.tab5_3.startRp = this.dayTracker.rp;
				this.tab5_3.n日数 = this.dayTracker.span1*31;
				this.tab5_3.s1=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp].day.AddDays(-1);
				this.tab5_3.s2=this.mainWindow.BloodPresserLog.logList[this.dayTracker.rp+tab5_3.n日数].day;
				this.tab5_3.n平均日数 = (int) this.dayTracker.slider2.Value;

				this.tab5_3.Display();	

				// S1 and S2 are saved only after all three graphs have redrawn, taking their
				// values from tab5_1.
				this.mainWindow.profile.WriteDate("グラフ2", "S1", this.tab5_1.s1);
				this.mainWindow.profile.WriteDate("グラフ2", "S2",this.tab5_1.s2);
			}
			catch(System.Exception err)
			{
				string s=err.ToString();
				if(s.Length >1024)
				{
					s = s.Substring(0,1024);
				}
				MessageBox.Show(s, "Error");
			}
		}


		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// tab5_1's mode decides the new mode for all three graphs, so any mismatch is forced
			// back into step.
			if (this.tab5_1.mode == 0)
			{
				this.tab5_1.mode = 1;
				this.tab5_2.mode = 1;
				this.tab5_3.mode = 1;
			}
			else
			{
				this.tab5_1.mode = 0;
				this.tab5_2.mode = 0;
				this.tab5_3.mode = 0;
			}
			this.mainWindow.profile.WriteInt("グラフ2", "朝夜", this.tab5_1.mode);
			this.tab5_1.Display();
			this.tab5_2.Display();
			this.tab5_3.Display();
		}


		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			// Cycles 0, 1, 2, 3 and back to 0, and only tab5_1 uses it.
			this.tab5_1.mode2 = (this.tab5_1.mode2 + 1) % 4;
			this.mainWindow.profile.WriteInt("グラフ2", "平均血圧", this.tab5_1.mode2);
			this.tab5_1.Display();
		}


		private void Button_Click_3(object sender, RoutedEventArgs e)
		{
			// Flips BMI on tab5_3 only and saves it under the グラフ2 key, which DataLoad reads when
			// the BMI button is shown.
			this.tab5_3.BMI表示 = !this.tab5_3.BMI表示;
			this.mainWindow.profile.WriteBool("グラフ2", "BMI表示", this.tab5_3.BMI表示);
			this.tab5_3.Display();
		}

	}
}
