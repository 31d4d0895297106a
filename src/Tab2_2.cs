using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    /// <summary>
    /// グラフ（タブ2）の脈拍・体重・その他のグラフ。
    /// Tab5_2 の描画（平均なし）に、mode2 のとき 7日移動平均の線を重ねる。
    /// </summary>
    public class Tab2_2 : Tab5_2
    {
        public int mode2;   // 0:移動平均表示しない　1:する

        public Tab2_2()
        {
            nSubG = 0;      // 0:脈拍 1:体重 2:その他
        }

        public override void Display()
        {
            List<Polyline> avg = new List<Polyline>();
            if (mode2 != 0)
            {
                // 7日（3*2+1）の移動平均で描いた線を取り出す
                n平均日数 = 3;
                base.Display();
                avg = canvas1.Children.OfType<Canvas>().SelectMany(c => c.Children.OfType<Polyline>()).ToList();
                foreach (Polyline p in avg) ((Canvas)p.Parent).Children.Remove(p);
            }
            n平均日数 = 0;
            base.Display();

            Canvas plot = canvas1.Children.OfType<Canvas>().LastOrDefault();
            if (plot == null) return;
            foreach (Polyline p in avg)
            {
                p.Stroke = Brushes.Black;
                p.StrokeThickness = 2;
                p.StrokeDashArray = new DoubleCollection { 2, 2, 2, 2 };
                plot.Children.Add(p);
            }
        }
    }
}
