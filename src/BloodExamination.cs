/*
 * Keeps a list of blood-test items (name, reference range, comment) and a list of dated result
 * records, and reads and writes both as quoted comma-separated text files in a given folder. Load
 * reads items then data, and Save writes them in the same order. When the UTF-8 file is missing,
 * each loader falls back to an older Shift-JIS file; the item loader also converts that file into
 * the newer one. The three item arrays are parallel, and every method that changes them rebuilds
 * all three to the same length. Most failures are shown in message boxes rather than thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;
using System.Linq; //add 2016/3/24
using System.Collections; //add 2016/4/5


namespace Heart2
{
	/// <summary>
	/// 共通定義 -------------------------- */
	/// </summary>
	public class BloodExamination
	{
		public const int n項目数 = 210;
		public const int n検査数 = 200; // = (n項目数 - 10)

		/// <summary>
		/// Parallel arrays: index i of each describes the same item, so any edit must keep their
		/// lengths equal.
		/// </summary>
		public string[] ExamItems;
		public string[] ExamReng;
		public string[] ExamComment;

		/// <summary>
		/// 検査データ *********************** */
		/// </summary>
		public class 検査データ
		{
			public string _date;
			public string _memo;
			public string date
			{
				get { return this._date; }
				set { this._date = value; }
			}
			public string memo
			{
				get { return this._memo; }
				set { this._memo = value; }
			}
			/// <summary>
			/// Indexed by item position. The constructor fills data and sub with "" so the save
			/// code can compare against "" without null checks; color2 is not set there and keeps
			/// the int default of 0.
			/// </summary>
			public string[] data = new string[BloodExamination.n項目数];
			public int[] color = new int[BloodExamination.n項目数];  // add 2016/3/21 データのフォントの色
			public string[] sub = new string[BloodExamination.n項目数]; // 2016/07/14

			public int[] color2 = new int[BloodExamination.n項目数]; // 201603 基準値外カラー指定

			public 検査データ()
			{
				_date = "";
				_memo = "";
				for (int i = 0; i < BloodExamination.n項目数; i++)
				{
					data[i] = "";
					color[i] = 0;
					sub[i] = "";
				}
			}
		}

		/// <summary>
		/// Stays null until LoadData runs, and AddDate and Update index into it, so Load must come
		/// first.
		/// </summary>
		public List<検査データ> ExamData; //add 2016/4/5

		public BloodExamination() //constructor add 2016/4/5
		{ }


		public void Load(string folder = "")
		{
			LoadItem(folder);
			LoadData(folder);
		}

		public void Save(string folder = "")
		{
			SaveItem(folder);
			SaveData(folder);
		}
		/// <summary>
		/// 検査項目 ************************* */
		/// </summary>
		public void LoadItem(string flder = "")
		{
			string etm;

			string fil = "検査項目2.txt";
			// With the default empty folder, Path.Combine returns the bare file name, which
			// resolves against the current directory.
			fil = Path.Combine(flder, fil);
			if (File.Exists(fil) == false)
			{
				// 旧データ移行 add 2016/12/16
				string oldetm = "検査項目.txt";
				oldetm = Path.Combine(flder, oldetm);
				if (!File.Exists(oldetm))
				{
					SetDefualtItem();
					return;
				};

				try
				{
					string[] strs = File.ReadAllLines(oldetm, Encoding.GetEncoding("shift_jis"));
					for (int i = 0; i < strs.Length; i++)
					{
						// Each old line becomes one item with an empty range and comment, e.g. a
						// line X becomes "X","","".
						string sX = "\"" + strs[i] + "\",\"\",\"\"";
						strs[i] = sX;
					};
					// The converted file is written under the new name and parsed below, so later
					// loads find it and skip the conversion.
					File.WriteAllLines(fil, strs, Encoding.GetEncoding("utf-8"));
				}
				catch (Exception e)
				{
					MessageBox.Show("検査項目の読み込みに失敗しました\n\n" + e.Message, "検査項目読み取り",
					MessageBoxButton.OK, MessageBoxImage.Error);
					SetDefualtItem();
					return;
				};
			};


			// Sized to the maximum so parsing never has to grow them; the results are trimmed to
			// the parsed count at the end.
			string[] tmi = new string[n項目数];
			string[] rng = new string[n項目数];
			string[] cmt = new string[n項目数];
			for (int i = 0; i < n項目数; i++)
			{
				tmi[i] = "";
				rng[i] = "";
				cmt[i] = "";
			};


			etm = "検査項目2.txt";
			fil = Path.Combine(flder, etm);

			TextFieldParser tfp;
			try
			{
				tfp = new TextFieldParser(fil, Encoding.GetEncoding("utf-8"));
			}
			catch (System.IO.FileNotFoundException)
			{
				SetDefualtItem();
				return;
			}
			catch (Exception e)
			{
				string strErr = e.ToString();
				if (strErr.Length > 1024) strErr = strErr.Substring(0, 1024);
				MessageBox.Show("検査項目2の読み込みに失敗しました\n\n" + strErr, "検査2 Load");
				SetDefualtItem();
				return;
			}
			using (tfp)
			{
				tfp.TextFieldType = FieldType.Delimited;
				tfp.SetDelimiters(",");
				tfp.HasFieldsEnclosedInQuotes = true;
				tfp.TrimWhiteSpace = false;

				int cnt = 0;
				while (!tfp.EndOfData)
				{
					// Anything after the first n項目数 records is ignored.
					if (cnt == n項目数)
					{
						MessageBox.Show("検査項目が" + n項目数.ToString() + "件を超えています", "検査項目読み取り",
							MessageBoxButton.OK, MessageBoxImage.Error);
						break;
					};

					string[] rec;
					try
					{
						rec = tfp.ReadFields();
					}
					catch (Exception e)
					{
						string strErr = e.ToString();
						if (strErr.Length > 1024) strErr = strErr.Substring(0, 1024);
						MessageBox.Show("検査項目2の読み込みに失敗しました\n\n" + strErr, "検査2 Load2");
						SetDefualtItem();
						return;
					};

					// Fields missing from a short record stay "".
					if (rec.Length > 0) tmi[cnt] = rec[0];
					if (rec.Length > 1) rng[cnt] = rec[1];
					if (rec.Length > 2) cmt[cnt] = rec[2];
					cnt++;

				};
				// An existing but empty file is treated like a missing one.
				if (cnt == 0)
				{
					SetDefualtItem();
					return;
				};

				ExamItems = new string[cnt];
				Array.Copy(tmi, ExamItems, cnt);
				ExamReng = new string[cnt];
				Array.Copy(rng, ExamReng, cnt);
				ExamComment = new string[cnt];
				Array.Copy(cmt, ExamComment, cnt);


			};


		}

		/// <summary>
		/// Builds 41 built-in items, each with an empty range and comment.
		/// </summary>
		private void SetDefualtItem()
		{

			ExamItems = new string[41];
			ExamReng = new string[41];
			ExamComment = new string[41];


			for (int i = 0; i < ExamItems.Length; i++)
			{
				ExamReng[i] = "";
				ExamComment[i] = "";
			};

			ExamItems[0] = "総タンパク質（TP）";
			ExamItems[1] = "アルブミン（Alb）";
			ExamItems[2] = "コリンエステラーゼ（ChE）";
			ExamItems[3] = "乳酸脱水素酵素（LDH）";
			ExamItems[4] = "AST（GOT）";
			ExamItems[5] = "ALT（GPT）";
			ExamItems[6] = "γ-GTP(グルタミルトランスフェラーゼ)";
			ExamItems[7] = "アルカリホスファターゼ（ALP）";
			ExamItems[8] = "総ビリルビン（T.B）";
			ExamItems[9] = "直接ビリルビン（D.B）";
			ExamItems[10] = "アミラーゼ（AMY）";
			ExamItems[11] = "尿素窒素（BUN）";
			ExamItems[12] = "クレアチニン（CRE）";
			ExamItems[13] = "クレアチンキナーゼ（CK）";
			ExamItems[14] = "総コレステロール（T.CH）";
			ExamItems[15] = "中性脂肪（トリグリセリド:T.G）";
			ExamItems[16] = "HDLコレステロール";
			ExamItems[17] = "LDLコレステロール";
			ExamItems[18] = "尿酸（UA)";
			ExamItems[19] = "ナトリウム（Na)";
			ExamItems[20] = "カリウム（K）";
			ExamItems[21] = "クロール（Cl）";
			ExamItems[22] = "カルシウム（CA）";
			ExamItems[23] = "無機リン（I.P)";
			ExamItems[24] = "鉄（血清鉄：FE）";
			ExamItems[25] = "不飽和鉄結合能（UIBC）";

			ExamItems[26] = "白血球数（WBC）";
			ExamItems[27] = "赤血球数（RBC）";
			ExamItems[28] = "ヘモグロビン（Hb）";
			ExamItems[29] = "ヘマトクリット値（Hct）";
			ExamItems[30] = "血小板数（PLT）";
			ExamItems[31] = "網赤血球数（RET）";
			ExamItems[32] = "血液像（白血球文画）";
			ExamItems[33] = "赤血球沈降速度（ESR.赤沈）";

			ExamItems[34] = "C反応性蛋白（CRP）";
			ExamItems[35] = "リウマチ因子（RA）";

			ExamItems[36] = "血糖";
			ExamItems[37] = "ヘモグロビンA1C（HbA1c）";
			ExamItems[38] = "グリコアルブミン";
			ExamItems[39] = "インスリン";

			ExamItems[40] = "糖負荷試験（OGTT）";

		}

		private void SaveItem(string folder = "")
		{

			string fil = "検査項目2.txt";
			fil = Path.Combine(folder, fil);

			StreamWriter tfp = null;
			try
			{
				tfp = new StreamWriter(fil, false, Encoding.GetEncoding("utf-8"));

				for (int i = 0; i < ExamItems.Length; i++)
				{
					// Turning quotes into ' and commas into _ lets each field be wrapped in quotes
					// without the parser splitting or ending it early when the file is read back.
					string str1 = ExamItems[i].Replace("\"", "'").Replace(",", "_");
					string str2 = ExamReng[i].Replace("\"", "'").Replace(",", "_");
					string str3 = ExamComment[i].Replace("\"", "'").Replace(",", "_");

					string str = "\"" + str1 + "\",\"" + str2 + "\",\"" + str3 + "\"";

					tfp.WriteLine(str);
				};

			}
			catch (Exception e)
			{
				string strErr = e.ToString();
				if (strErr.Length > 1024) strErr = strErr.Substring(0, 1024);
				MessageBox.Show(strErr, "検査結果 書込み", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				if (tfp != null) tfp.Close();
			}


		}

		/// <summary>
		/// 検査データ ******************************** */
		/// </summary>
		private void LoadData(string folder = "")
		{

			// The list is replaced even when no file is found, so a failed load leaves it empty
			// rather than stale.
			ExamData = new List<検査データ>();

			TextFieldParser tfp = null;

			//-----New 2016/5/8
			string fil = "検査データ2.txt";
			fil = Path.Combine(folder, fil);

			if (File.Exists(fil))
			{
				try
				{
					tfp = new TextFieldParser(fil, Encoding.GetEncoding("utf-8"));
				}
				catch (Exception e)
				{
					string strErr = e.ToString();
					if (strErr.Length > 1024) strErr = strErr.Substring(0, 1024);
					MessageBox.Show(strErr, "検査結果2 読取り", MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
				using (tfp)
				{
					tfp.TextFieldType = FieldType.Delimited;
					tfp.SetDelimiters(",");
					tfp.HasFieldsEnclosedInQuotes = true;

					while (!tfp.EndOfData)
					{

						string[] recd = null;
						try { recd = tfp.ReadFields(); }
						catch (Exception e)
						{
							string strErr = e.ToString();
							if (strErr.Length > 1024) strErr = strErr.Substring(0, 1024);
							MessageBox.Show(strErr, "検査結果 行読み", MessageBoxButton.OK, MessageBoxImage.Error);
						};

						// Skips rows with fewer than two fields, which includes rows where
						// ReadFields failed and left recd null.
						if (recd == null || recd.Length <= 1) continue;
						検査データ data = new 検査データ();
						data.date = recd[0];
						data.memo = recd[1];
						// A row with only date and memo is what SaveData writes for a record that
						// holds no values.
						if (recd.Length <= 2)
						{
							ExamData.Add(data); //空行
						}
						else
						{
							// Item i uses field 2i+2 for its value and 2i+3 for its sub text. For
							// example, item 3 uses fields 8 and 9, and a value field "112.5" gives
							// colour 1 and value "12.5".
							for (int i = 0; i < n項目数; i++)
							{
								data.color[i] = 0;
								data.data[i] = "";
								data.sub[i] = "";
								// Stops at the first item whose value field is absent; that item
								// and all later ones keep their empty defaults.
								if (recd.Length < (i * 2) + 3) break;

								if (recd[(i * 2) + 2].Length >= 2)
								{
									// Colour is the first character minus '0', so a non-digit
									// first character gives an out-of-range number rather than an
									// error. A value field shorter than two characters leaves the
									// value empty.
									data.color[i] = recd[(i * 2) + 2][0] - '0';
									data.data[i] = recd[(i * 2) + 2].Substring(1);
								}
								// The sub field is read whenever it exists, whether or not the
								// value field holds a value.
								if (recd.Length > (i * 2) + 3) data.sub[i] = recd[(i * 2) + 3];
							}
							ExamData.Add(data);
						}
					}
				}


				return;
			}


			//-----Old

			fil = "検査データ.txt";
			// Older layout: Shift-JIS, with no memo and no sub fields.
			fil = Path.Combine(folder, fil);

			try
			{
				// A missing old file leaves the list empty without a message.
				tfp = new TextFieldParser(fil, Encoding.GetEncoding("shift_jis"));
			}
			catch (System.IO.FileNotFoundException)
			{
				return;
			}
			catch (Exception e)
			{
				string strErr = e.ToString();
				if (strErr.Length > 1024) strErr = strErr.Substring(0, 1024);
				MessageBox.Show(strErr, "検査結果 読取り", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
			using (tfp)
			{
				tfp.TextFieldType = FieldType.Delimited;
				tfp.SetDelimiters(",");

				while (!tfp.EndOfData)
				{

					string[] recd = tfp.ReadFields();
					if (recd.Length < 1) continue;

					検査データ data = new 検査データ();
					data.date = recd[0];
					// Field 0 is the date and fields 1 to n検査数/2 (1 to 100) carry values with a
					// colour prefix, so item i sits in field i+1.
					for (int i = 0; i < (n検査数 / 2); i++)
					{
						data.color[i] = 0;
						data.data[i] = "";
						if (recd.Length < i + 2) break;

						if (recd[i + 1].Length >= 2)
						{
							data.color[i] = recd[i + 1][0] - '0';
							data.data[i] = recd[i + 1].Substring(1);
							data.sub[i] = "";
						};
					}
					ExamData.Add(data);
				}

			}


		}

		private void SaveData(string folder = "")
		{
			//-----New 2016/5/8
			string fil = "検査データ2.txt";
			fil = Path.Combine(folder, fil);

			StreamWriter tfp = null;
			try
			{
				tfp = new StreamWriter(fil, false, Encoding.GetEncoding("utf-8"));

				StringBuilder sblIn = new StringBuilder(3072);
				string str;
				foreach (var recd in ExamData)
				{

					sblIn.Clear();
					str = recd.memo.Replace("\"", "'").Replace(",", "_");
					sblIn.Append("\"" + recd.date + "\",\"" + str + "\",");
					int cnt = recd.data.Length;
					// Counts back from the end past items whose value and sub are both empty. If
					// the last non-empty item is index 4, cnt is 5 and only 10 item fields are
					// written.
					for (int i = recd.data.Length - 1; i >= 0; i--)
					{
						if ((recd.data[i] != "") || (recd.sub[i] != "")) break;
						cnt--;
					};

					// あとは表示依存
					for (int i = 0; i < cnt; i++)
					{
						// Each item always emits exactly two comma-terminated fields, keeping the
						// 2i+2 and 2i+3 positions that LoadData expects.
						if (recd.data[i] == "")
						{
							sblIn.Append(",");
						}
						else//add 2016/4/5 データに半角の"と,があるとき後々読み込めなくなるので，'と_に置き換える
						{
							str = recd.data[i].Replace("\"", "'").Replace(",", "_");
							// The colour number goes directly in front of the value, e.g. colour 2
							// and "5.1" become "25.1", which LoadData splits on the first
							// character.
							sblIn.AppendFormat("\"{0}{1}\",", recd.color[i], str);
						}

						if (recd.sub[i] == "")
						{
							sblIn.Append(",");
						}
						else //add 2016/4/5
						{
							str = recd.sub[i].Replace("\"", "'").Replace(",", "_");
							sblIn.Append("\"" + str + "\",");
						}
					};

					// Drops the final comma. A record with no values then becomes exactly two
					// fields, which LoadData adds as a record without items.
					if (sblIn.Length > 0) sblIn.Length -= 1;
					tfp.WriteLine(sblIn);
				}

			}
			catch (Exception e)
			{
				string strErr = e.ToString();
				if (strErr.Length > 1024) strErr = strErr.Substring(0, 1024);
				MessageBox.Show(strErr, "検査結果 書込み", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				if (tfp != null) tfp.Close();
			}



		}

		/// <summary>
		/// setter ******************************* */
		/// </summary>
		public int AddDate(DateTime dt)
		{
			// Records are matched by this formatted string, so two DateTimes on the same day count
			// as the same record.
			string sdt = dt.ToString("yyyy/MM/dd");

			//20160729 既に同じ日付のものがあれば，その要素位置を返して終了
			for (int i = 0; i < ExamData.Count; i++)
			{
				if (ExamData[i].date == sdt)
				{
					return (i);
				}
			}

			検査データ x = new 検査データ();
			x.date = sdt;
			ExamData.Add(x);

			// Add appends at the end, so after sorting the new record's position has to be found
			// by searching for its date.
			ExamData.Sort(検査データCompare);


			//位置を探して返す
			for (int i = 0; i < ExamData.Count; i++)
			{
				if (ExamData[i].date == sdt)
				{
					return (i);
				}
			}

			return (-1);


		}

		/// <summary>
		/// n must be a valid index into ExamData.
		/// </summary>
		public int Update(int n, DateTime dt, string memo)
		{

			string sdt = dt.ToString("yyyy/MM/dd");
			ExamData[n].date = sdt;
			ExamData[n].memo = memo;

			ExamData.Sort(検査データCompare);


			//20160729位置を探して返す
			for (int i = 0; i < ExamData.Count; i++)
			{
				// Returns the first record with the new date. That is the updated record unless
				// another record already has the same date.
				if (ExamData[i].date == sdt)
				{
					return (i);
				}
			}

			return (-1);

		}


		/// <summary>
		/// Null records sort last. Longer date strings sort first, then equal lengths compare in
		/// descending order, so of two yyyy/MM/dd dates the later one comes first.
		/// </summary>
		private static int 検査データCompare(検査データ x, 検査データ y)
		{
			if (x == null)
			{
				if (y == null) return 0;
				else return 1;
			}
			else
			{
				if (y == null)
					return -1;
				else
				{
					int kk = y.date.Length.CompareTo(x.date.Length);
					if (kk != 0) return kk;
					return y.date.CompareTo(x.date);
				}
			}
		}

		/// <summary>
		/// Returns 0 both when the item is appended and when the list is already at n項目数 and
		/// nothing changes.
		/// </summary>
		public int AddItem(string name1, string name2, string name3)
		{
			int cnt = this.ExamItems.Length;
			if (cnt >= n項目数) return 0;

			string[] strN = new string[cnt + 1];
			string[] strN2 = new string[cnt + 1];
			string[] strN3 = new string[cnt + 1];
			Array.Copy(ExamItems, strN, cnt);
			Array.Copy(ExamReng, strN2, cnt);
			Array.Copy(ExamComment, strN3, cnt);
			strN[cnt] = name1;
			strN2[cnt] = name2;
			strN3[cnt] = name3;
			ExamItems = strN;
			ExamReng = strN2;
			ExamComment = strN3;

			return (0);
		}

		public int InsertItem(int pos, string name1, string name2, string name3)
		{
			int cnt = this.ExamItems.Length;
			if (cnt >= n項目数) return 0;

			string[] strN = new string[cnt + 1];
			string[] strN2 = new string[cnt + 1];
			string[] strN3 = new string[cnt + 1];

			// v is the target slot and skips over pos. For pos 0 it starts at 1; otherwise it
			// jumps past pos once it reaches it. With 3 items and pos 1, items go to slots 0, 2
			// and 3 and slot 1 gets the new item.
			int v = 0;
			for (int i = 0; i < cnt; i++)
			{
				if ((pos == 0) && (i == 0)) v = 1;
				strN[v] = ExamItems[i];
				strN2[v] = ExamReng[i];
				strN3[v] = ExamComment[i];
				v++;
				if (v == pos) v++;
			};

			strN[pos] = name1;
			strN2[pos] = name2;
			strN3[pos] = name3;

			ExamItems = strN;
			ExamReng = strN2;
			ExamComment = strN3;

			return (0);
		}
		/// <summary>
		/// Returns 1 only when there is nothing to delete; otherwise the item at pos is dropped and
		/// later items shift down by one.
		/// </summary>
		public int Delitem(int pos)
		{
			int cnt = this.ExamItems.Length;
			if (cnt == 0) return (1);
			string[] strN = new string[cnt - 1];
			string[] strN2 = new string[cnt - 1];
			string[] strN3 = new string[cnt - 1];
			int v = 0;
			for (int i = 0; i < cnt; i++)
			{
				if (i != pos)
				{
					strN[v] = ExamItems[i];
					strN2[v] = ExamReng[i];
					strN3[v] = ExamComment[i];
					v++;
				}
			};

			ExamItems = strN;
			ExamReng = strN2;
			ExamComment = strN3;

			return (0);
		}

	}



    // 検査結果の色（検査データに保存する値）
    public enum ExamColor1
    {
        /// <summary>
        /// Each value is a single digit, matching the one-character colour prefix that LoadData
        /// reads.
        /// </summary>
        無し = 0,
        黄色 = 1,
        赤色 = 2,
    }
}
