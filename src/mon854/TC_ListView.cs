using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
//------------------------------------------------
namespace monitor854
{
	// edit mechanics shared by TC_ListView and GC_ListView:
	// column 0 is the row label, columns 1.. hold codes 0..1023 edited in place
	public abstract class CodeListView : ListView
	{
		/// <summary>
		/// X is the mouse x from the last MouseDown. DoubleClick carries no position, so the column
		/// is found from this value.
		/// </summary>
		private int X = 0;
		private int subItemSelected = 0;
		private ListViewItem li;
		private string[] names;
		/// <summary>
		/// codes[c] stores list column c+1. Column 0 is only a label and has no storage.
		/// </summary>
		private int[][] codes;
		private TextBox editBox = new TextBox();
//------------------------------------------------
		protected CodeListView(int rows, int first, string[] headers, int[] widths, string[] codenames) : base()
		{
			// widths needs at least as many entries as headers, and headers needs one more than
			// codenames.
			for(int c=0; c<headers.Length; c++)
			{
				ColumnHeader columnHeader = new ColumnHeader();
				columnHeader.Text = headers[c];
				columnHeader.TextAlign = HorizontalAlignment.Center;
				columnHeader.Width = widths[c];
				this.Columns.Add(columnHeader);
			}
			this.Dock = DockStyle.None;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.View = View.Details;
			this.FullRowSelect = true;
			this.AutoArrange = false;
			this.MultiSelect = false;
			this.Scrollable = true;
			this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.Name = "listView1";
			this.Size = new System.Drawing.Size(0, 0);
			this.TabIndex = 0;
			this.MouseDown += new MouseEventHandler(this.CodeMouseDown);
			this.DoubleClick += new System.EventHandler(this.CodeDoubleClick);
			this.GridLines = true;

			// TextBox
			editBox.Size = new System.Drawing.Size(0, 0);
			editBox.Location = new System.Drawing.Point(0, 0);
			this.Controls.AddRange(new Control[] {this.editBox});
			editBox.KeyPress += new KeyPressEventHandler(this.EditOver);
			editBox.LostFocus += new EventHandler(this.FocusOver);
			editBox.BackColor = Color.Yellow;
			editBox.BorderStyle = BorderStyle.None;
			editBox.Hide();
			editBox.Text = "";
			editBox.TextAlign = HorizontalAlignment.Center;

			// items
			names = codenames;
			codes = new int[codenames.Length][];
			for(int c=0; c<codenames.Length; c++) codes[c] = new int[rows];
			string[] str = new string[headers.Length];
			for(int c=1; c<headers.Length; c++) str[c] = "0";
			for(int i=0; i<rows; i++)
			{
				// Labels count from first. With first = 1 and 16 rows, the labels are 1 to 16.
				str[0] = ""+(i+first);
				this.Items.Add(new ListViewItem(str));
			}
		}
//------------------------------------------------
		protected abstract void OnChanged(EventArgs e);
//------------------------------------------------
		protected void setcode(int row, int col, int code)
		{
			// col is the 1-based list column. Passing col 0 indexes codes[-1] and throws.
			codes[col-1][row] = code;
			this.Items[row].SubItems[col].Text = String.Format("{0:D}", code);
		}
//------------------------------------------------
		protected int codeat(int row, int col)
		{
			return codes[col-1][row];
		}
//------------------------------------------------
		protected static bool validcode(int code)
		{
			return code>=0 && code<=1023;
		}
//------------------------------------------------
		protected string rangetext(int col)
		{
			return "Valid " + names[col-1] + " code range: 0 to 1023";
		}
//------------------------------------------------
		private void EditOver(object sender, KeyPressEventArgs e)
		{
			// Enter commits the edit. On bad text or an out-of-range code, a message is shown and
			// the stored code stays as it was. The box is hidden either way.
			if(e.KeyChar == (char)13)
			{
				int i;
				if(!Int32.TryParse(editBox.Text, out i)) MessageBox.Show("Number Format","Error");
				else if(!validcode(i)) MessageBox.Show(rangetext(subItemSelected),"Error");
				else
				{
					setcode(li.Index, subItemSelected, i);
					// Listeners are told only after a code is actually stored.
					OnChanged(e);
				}
				editBox.Hide();
				this.Focus();
			}
			// Esc drops the edit without storing.
			if(e.KeyChar == (char)27)
			{
				editBox.Hide();
				this.Focus();
			}
		}
//------------------------------------------------
		private void FocusOver(object sender, EventArgs e)
		{
			// Losing focus drops the edit in the same way as Esc.
			editBox.Hide();
		}
//------------------------------------------------
		private void CodeDoubleClick(object sender, EventArgs e)
		{
			int x1 = 0;
			int x2 = 0;
			int col = -1;
			// Column widths are summed from the left to find the column holding X. With widths 25,
			// 80, 80, X = 100 lands in column 1 (25 to 104). If X is past all columns, col stays
			// -1.
			for(int i=0; i<this.Columns.Count; i++)
			{
				x1 = x2;
				x2 += this.Columns[i].Width;
				if(X >= x1 && X < x2)
				{
					col = i;
					break;
				}
			}
			if(li == null || col < 1) return;	// off the rows, or the label column
			subItemSelected = col;
			editBox.Size = new System.Drawing.Size(x2 - x1 - 1, li.Bounds.Height);
			editBox.Location = new System.Drawing.Point(x1+1, li.Bounds.Y);
			editBox.Show();
			editBox.Text = li.SubItems[col].Text;
			editBox.SelectAll();
			editBox.Focus();
		}
//------------------------------------------------
		private void CodeMouseDown(object sender, MouseEventArgs e)
		{
			li = this.GetItemAt(e.X, e.Y);	// the row under the mouse
			X = e.X;
		}
	}
//------------------------------------------------
	public class TC_ListView : CodeListView
	{
		private const int rows = AmplifierMonitor.rows_tc;
		public event ChangedEventHandlerTC Changed;
//------------------------------------------------
		public TC_ListView() : base(rows, 1,
			new string[] {"#", "Temp. Code", "Comp. Code"},
			new int[] {25, 80, 80},
			new string[] {"temperature", "compensation"})
		{
		}
//------------------------------------------------
		protected override void OnChanged(EventArgs e)
		{
			if(Changed!=null) Changed(this,e);
		}
//------------------------------------------------
		public void UpdateRow(int row, int temp, int comp)
		{
			setcode(row, 1, temp);
			setcode(row, 2, comp);
		}
//------------------------------------------------
		public int gettempcode(int row)
		{
			return codeat(row, 1);
		}
//------------------------------------------------
		public int getattncode(int row)
		{
			return codeat(row, 2);
		}
//------------------------------------------------
		public int Consistent()
		{
			// Returns the first row whose temperature code is greater than the next row's, or -1.
			// Equal neighbours pass. Only column 1 is checked.
			for(int i=0; i<rows-1; i++)
			{
				if(codeat(i, 1) > codeat(i+1, 1)) return i;
			}
			return -1;
		}
//------------------------------------------------
		public void SwallowTable(DataTable tbl)
		{
			int max;
			// Pasted rows past the table size are ignored. A shorter paste leaves the remaining
			// rows unchanged.
			if(tbl.Rows.Count > rows) max = rows;
			else max = tbl.Rows.Count;

			if(tbl.Columns.Count>=2)
			{
				for(int i=0; i<max; i++)
				{
					DataRow row = tbl.Rows[i];
					// A bad number or range aborts the paste, but rows before it have already been
					// updated.
					int temp = Int32.Parse(row[0].ToString());
					if(!validcode(temp)) throw new ApplicationException(
						String.Format("Error in Row {0:D}", i+1) +
						"\r\n" + rangetext(1));

					int comp = Int32.Parse(row[1].ToString());
					if(!validcode(comp)) throw new ApplicationException(
						String.Format("Error in Row {0:D}", i+1) +
						"\r\n" + rangetext(2));
					UpdateRow(i,temp,comp);
				}
				return;
			}
			throw new ApplicationException(
				"Two columns must be selected when copying from Excel");
		}
	}
}
