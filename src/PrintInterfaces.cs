using System;
using System.Windows.Controls;

namespace Heart2
{
    // 印刷ページ（表示しないウィンドウ）の共通の形

    // 記録表 1回計測（Tab4_1）
    public interface print_kiroku
    {
        MainWindow mainWindow { get; set; }
        DateTime s1 { get; set; }
        DateTime s2 { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        Grid Grd2 { get; }
        Grid Grd3 { get; }
        Tab1_2 tab1_2p { get; }
        Tab2_1 tab2_1p { get; }
        Tab2_2 tab2_2p { get; }
        Tab2_2 tab2_3p { get; }
    }

    // 記録表 3回計測（Tab4_3）
    public interface print_kiroku2
    {
        MainWindow mainWindow { get; set; }
        DateTime s1 { get; set; }
        DateTime s2 { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        Grid Grd2 { get; }
        Tab1_2 tab1_2p { get; }
        double Height { get; set; }
        double Width { get; set; }
        void Close();
    }

    // 日記（Tab4_6）
    public interface print_kiroku3
    {
        MainWindow mainWindow { get; set; }
        DateTime s1 { get; set; }
        DateTime s2 { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        Grid Grd2 { get; }
        double Height { get; set; }
        double Width { get; set; }
        void Close();
    }

    // 記録表とグラフ（Tab4_4_A4, Tab4_4_B5）
    public interface print_kiroku4
    {
        MainWindow mainWindow { get; set; }
        DateTime s1 { get; set; }
        DateTime s2 { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        Grid Grd2 { get; }
        Tab1_2 tab1_2p { get; }
        Tab2_1 tab2_1p { get; }
        Tab2_2 tab2_2p { get; }
    }

    // 長期グラフ（Tab4_GP, Tab4_HP, Tab4_IP）
    public interface print_graph2
    {
        MainWindow mainWindow { get; set; }
        DateTime s1 { get; set; }
        DateTime s2 { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        Grid Grd2 { get; }
        Tab5_1 tab5_1p { get; }
        Tab5_2 tab5_2p { get; }
        Tab5_2 tab5_3p { get; }
    }

    // グラフのページ（Tab4_3）
    public interface print_graph3
    {
        MainWindow mainWindow { get; set; }
        DateTime s1 { get; set; }
        DateTime s2 { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        Grid Grd2 { get; }
        Tab2_1 tab2_1p { get; }
        Tab2_2 tab2_2p { get; }
        Tab2_2 tab2_3p { get; }
        double Height { get; set; }
        double Width { get; set; }
        void Close();
    }

    // 分布図（Tab4_K）
    public interface print_graph4
    {
        MainWindow mainWindow { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        Grid Grd2 { get; }
        Grid Grd3 { get; }
        Tab7_1a tab7_1p { get; }
        Tab7_1a tab7_2p { get; }
        Tab7_1a tab7_3p { get; }
        Tab7_2a tab7_01h { get; }
        Tab7_2a tab7_02h { get; }
        Tab7_2a tab7_03h { get; }
        Tab7_2a tab7_11h { get; }
        Tab7_2a tab7_12h { get; }
        Tab7_2a tab7_13h { get; }
        Tab7_2a tab7_21h { get; }
        Tab7_2a tab7_22h { get; }
        Tab7_2a tab7_23h { get; }
    }

    // 記録用紙（Tab4_5, Tab4_B）
    public interface print_youshi
    {
        MainWindow mainWindow { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        void DataSet(DateTime yymm, int sub);
        double Height { get; set; }
        double Width { get; set; }
        void Close();
    }

    // お薬服用記録用紙（Tab4_B）
    public interface print_youshi2
    {
        MainWindow mainWindow { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        int ItemType { get; set; }
        void DataSet(DateTime yymm, int sub);
        double Height { get; set; }
        double Width { get; set; }
        void Close();
    }

    // 検査履歴（Tab4_8）
    public interface print_kensa
    {
        MainWindow mainWindow { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        void DataSet(int pg, int DateRp, int Counter, bool Sort);
        double Height { get; set; }
        double Width { get; set; }
        void Close();
    }

    // お薬手帳用紙（Tab4_A）
    public interface print_okusuri
    {
        MainWindow mainWindow { get; set; }
        Canvas Cvs1 { get; }
        Grid Grd1 { get; }
        void DataSet(int face);
    }
}
