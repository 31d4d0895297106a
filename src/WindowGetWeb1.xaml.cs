/*
 * Declares a window that hides itself in its constructor, on load and on first render, so it never
 * becomes visible; its step click handlers have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Net;
using System.Windows.Media.Animation;

namespace Heart2
{
    /// <summary>
    /// windowGetWeb1.xaml の相互作用ロジック
    /// </summary>
    public partial class WindowGetWeb1 : System.Windows.Window
    {
        public MainWindow mainWindow;

        string[] WebTxDataBK = new string[6];

        public int step;

        WebClient wc;
        int retry = 0;
        public string[] WebTxData;
        public string msg1;
        public string msg2;

        List<string> log;
        DispatcherTimer dispatcherTimer;
        DoubleAnimation da;

        public WindowGetWeb1()
        {
            InitializeComponent();

            Visibility = Visibility.Hidden;
            log = new List<string>();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Visibility is set again at each stage of showing, so the window stays hidden even
            // though it is shown.
            Visibility = Visibility.Hidden;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;

        }

        private void Step1_Click(object sender, RoutedEventArgs e)
        {


        }

        private void Step2_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Step3_Click(object sender, RoutedEventArgs e)
        {
        }

    }
}
