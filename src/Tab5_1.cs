using System;
using System.Collections.Generic;

namespace Heart2
{
    /// <summary>
    /// 長期グラフ（タブ5）の血圧グラフ。
    /// Tab2_1 の描画で、各日の値をその日までの 2n+1 件の平均にする。
    /// </summary>
    public class Tab5_1 : Tab2_1
    {
        public int n平均日数;   // 平均は n平均日数*2+1 件

        // 0:なし 1:平均血圧 2:脈圧 3:平均血圧＆脈圧（Tab2_1 の mode3）
        public new int mode2
        {
            get { return mode3; }
            set { mode3 = value; }
        }

        protected override DailyClass Day(int rp)
        {
            DailyClass theData = base.Day(rp);
            if (n平均日数 == 0 || theData.IsEmpty) return theData;

            DailyClass avg = new DailyClass();
            avg.Date = theData.Date;
            avg.IsEmpty = false;
            avg.朝血圧 = Average(rp, d => d.朝血圧);
            avg.昼血圧 = Average(rp, d => d.昼血圧);
            avg.夜血圧 = Average(rp, d => d.夜血圧);
            return avg;
        }

        // その日に値があれば、その日から遡って 2n+1 件の値（0 は除く）の平均
        string Average(int rp, Func<DailyClass, string> slot)
        {
            List<int> sys = new List<int>(), dia = new List<int>(), pul = new List<int>();
            for (int q = 0; q < n平均日数 * 2 + 1 && rp - q >= 0; q++)
            {
                DailyClass theData = mainWindow.BloodPresserLog.logList[rp - q];
                DailyClass.Separate(slot(theData), out int hi, out int low, out int pls);
                if (q == 0 && hi == 0) return "";
                if (hi == 0 || low == 0) continue;
                sys.Add(hi);
                dia.Add(low);
                pul.Add(pls);
            }
            return Window1_Tab5.GetAvgStr(sys.ToArray(), dia.ToArray(), pul.ToArray());
        }
    }
}
