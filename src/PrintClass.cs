using System;
using System.IO;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace Heart2
{
    // 印刷モード（設定/印刷モード）。3 はファイルに保存
    public enum PRINT_METHOD
    {
        USE_XPS = 0,            // ダイアログで印刷
        USE_XPS_NO_DIALOG = 1,  // 既定のプリンタへ実寸で直接印刷
        USE_PRINTER = 2,        // 余白（位置調整）を付けて印刷
    }

    // お薬手帳用紙の面（1 は裏面を描く）
    public enum TYPE_PRINT_FACE
    {
        FACE_SURFACE = 0,       // 表面
        FACE_ON_REVERSE = 1,    // 裏面（続けて表面）
    }

    /// <summary>
    /// 印刷プレビューの FixedDocument を作り、印刷モードに合わせて印刷または保存する
    /// </summary>
    public class PrintClass
    {
        // 用紙サイズ（1/96 インチ）
        static readonly Size A4 = new Size(793.7, 1122.5);
        static readonly Size B5 = new Size(687.9, 971.3);

        /// <summary>
        /// キャンバスの大きさのページを作る。位置調整を付けるモード（1, 2）では adjustX, adjustY だけずらす
        /// </summary>
        public static PageContent CreatePage(int nPrintMethod, Canvas canvas, int adjustX, int adjustY)
        {
            FixedPage page = new FixedPage();
            page.Width = canvas.Width;
            page.Height = canvas.Height;
            if (nPrintMethod == (int)PRINT_METHOD.USE_XPS_NO_DIALOG || nPrintMethod == (int)PRINT_METHOD.USE_PRINTER)
            {
                FixedPage.SetLeft(canvas, adjustX);
                FixedPage.SetTop(canvas, adjustY);
            }
            page.Children.Add(canvas);

            PageContent content = new PageContent();
            ((System.Windows.Markup.IAddChild)content).AddChild(page);
            return content;
        }

        // paper 0:A4 1:B5、landscape 1:横
        static PrintTicket Ticket(PrintTicket ticket, int paper, int landscape)
        {
            Size size = paper == 0 ? A4 : B5;
            ticket.PageMediaSize = new PageMediaSize(paper == 0 ? PageMediaSizeName.ISOA4 : PageMediaSizeName.JISB5, size.Width, size.Height);
            ticket.PageOrientation = landscape == 1 ? PageOrientation.Landscape : PageOrientation.Portrait;
            return ticket;
        }

        static string Title(DocumentViewer dv)
        {
            FixedDocument doc = dv.Document as FixedDocument;
            return doc != null && doc.Name != "" ? doc.Name : "Heart2";
        }

        // ダイアログで印刷し、選んだプリンタを printerName に返す
        public void PrintExec(DocumentViewer dv, ref string printerName, int paper, int landscape)
        {
            PrintDialog dlg = new PrintDialog();
            if (printerName != "")
            {
                try
                {
                    dlg.PrintQueue = new PrintQueue(new LocalPrintServer(), printerName);
                }
                catch (Exception)
                {
                    // 見つからないプリンタは既定のプリンタにする
                }
            }
            dlg.PrintTicket = Ticket(dlg.PrintTicket, paper, landscape);
            if (dlg.ShowDialog() != true) return;
            printerName = dlg.PrintQueue.FullName;
            dlg.PrintDocument(dv.Document.DocumentPaginator, Title(dv));
        }

        // 既定のプリンタへダイアログなしで実寸印刷する（位置調整はページに入っている）
        public void PrintExec1(DocumentViewer dv, int paper, int landscape, Point offset)
        {
            PrintQueue queue = LocalPrintServer.GetDefaultPrintQueue();
            XpsDocumentWriter writer = PrintQueue.CreateXpsDocumentWriter(queue);
            writer.Write(dv.Document.DocumentPaginator, Ticket(queue.DefaultPrintTicket, paper, landscape));
        }

        // 位置調整を付けて印刷する（位置調整はページに入っている）
        public void PrintExec(DocumentViewer dv, int paper, int landscape, Point offset)
        {
            string printerName = "";
            PrintExec(dv, ref printerName, paper, landscape);
        }

        // XPS ファイルに保存する
        public void PrintExec(DocumentViewer dv, string baseName, int paper, int landscape)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = baseName;
            dlg.DefaultExt = ".xps";
            dlg.Filter = "XPS ファイル (*.xps)|*.xps";
            if (dlg.ShowDialog() != true) return;
            if (File.Exists(dlg.FileName)) File.Delete(dlg.FileName);
            using (XpsDocument xps = new XpsDocument(dlg.FileName, FileAccess.ReadWrite))
            {
                XpsDocument.CreateXpsDocumentWriter(xps).Write(dv.Document.DocumentPaginator, Ticket(new PrintTicket(), paper, landscape));
            }
        }
    }
}
