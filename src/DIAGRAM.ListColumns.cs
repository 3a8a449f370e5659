/*
 * Builds the list view's columns and the view and sum context menus from the configuration tables
 * for the current type, then loads the rows through Fill_data. It shares the fields ds, dsss, type
 * and type_sub with the rest of the form.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace selvalin{
	public partial class DIAGRAM : System.Windows.Forms.Form{

		private void Fill_listview()
		{
			// Counts only the columns actually added, so it indexes Listview.Columns while i
			// indexes rows and menu items: if row 0 is hidden and row 1 visible, row 1 becomes
			// column 0.
			int column_num=0;
			try
			{
				Listview.Items.Clear();
				Listview.Columns.Clear();
				// Takes the text before the first comma of type, e.g. "a,b" gives "a"; it names
				// the table in both ds and dsss.
				type_sub=type.Split(',')[0];
				for(int i=0;i<ds.Tables[type_sub].Rows.Count;i++)
				{
					// Once the menu holds one item per row, a repeat call adds no duplicate items
					// or click handlers.
					if(ds.Tables[type_sub].Rows.Count!=Context_view.MenuItems.Count)
					{
						Context_view.MenuItems.Add(ds.Tables[type_sub].Rows[i]["item"].ToString());
						Context_view.MenuItems[i].Click+=new EventHandler(showitem_Click);
					}
					if(ds.Tables[type_sub].Rows[i]["visible"].ToString()=="1")
					{
						Listview.Columns.Add(ds.Tables[type_sub].Rows[i]["item"].ToString(),Convert.ToInt32(ds.Tables[type_sub].Rows[i]["width"].ToString()),HorizontalAlignment.Left);
						Context_view.MenuItems[i].Checked=true;
						if(ds.Tables[type_sub].Rows[i]["align"].ToString()=="right")
						{
							Listview.Columns[column_num].TextAlign=HorizontalAlignment.Right;
						}
						else if(ds.Tables[type_sub].Rows[i]["align"].ToString()=="center")
						{
							Listview.Columns[column_num].TextAlign=HorizontalAlignment.Center;
						}	
						column_num++;
					}
				}
				dsss=new System.Data.DataSet("sum");
				// A missing or unreadable file throws into the catch, so Fill_data is skipped.
				dsss.ReadXml(Application.StartupPath.ToString()+"\\"+"config_sum.xml");
				if(dsss.Tables.Contains(type_sub)){
					for(int i=0;i<dsss.Tables[type_sub].Rows.Count;i++)
					{
						if(dsss.Tables[type_sub].Rows.Count>Context_sum.MenuItems.Count)
						{
							MenuItem menuitem=new MenuItem(dsss.Tables[type_sub].Rows[i]["item"].ToString());
							if(dsss.Tables[type_sub].Rows[i]["visible"].ToString()=="1")
							{
								menuitem.Checked=true;
							}
							else
							{
								menuitem.Checked=false;
							}
							menuitem.Click+=new EventHandler(showitem_sum_Click);
							Context_sum.MenuItems.Add(menuitem);
						}	
						if(type_sub=="매출명세서" || type_sub=="매입명세서")
						{
							// The extra option is added only once, on the first row, and takes its
							// checked state from row 0's "check" value.
							if(i==0 && item_view.MenuItems.Count<3)
							{
								MenuItem menuitem=new MenuItem("할인액/제비용/카드수수료 표시안함");
								if(dsss.Tables[type_sub].Rows[0]["check"].ToString()=="1")
								{
									menuitem.Checked=true;
								}
								else
								{
									menuitem.Checked=false;
								}
								menuitem.Click+=new EventHandler(showitem_check_Click);
								item_view.MenuItems.Add(menuitem);
							}
						}
					}	
				}
				Fill_data();
			}catch(Exception ex)
			{
				// Any failure is reported with the full exception text.
				exception(ex.ToString());
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
