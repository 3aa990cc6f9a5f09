/*
 * Pairs a send type's numeric ID with its display name and builds the fixed set of four such
 * items. ToString returns the name, so anything that shows an item as text shows its name.
 */
namespace LanveNo.AreaTool.Windows
{
	public class SendTypeItem
	{
		private int id;
		private string name;
		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		/// <summary>
		/// Builds a new list on each call with IDs 0 to 3 in order, so each item's ID equals its
		/// index in the returned list.
		/// </summary>
		public static System.Collections.Generic.List<LanveNo.AreaTool.Windows.SendTypeItem> GetALL()
		{
			System.Collections.Generic.List<LanveNo.AreaTool.Windows.SendTypeItem> list = new System.Collections.Generic.List<LanveNo.AreaTool.Windows.SendTypeItem>();
			LanveNo.AreaTool.Windows.SendTypeItem sendTypeItem = new LanveNo.AreaTool.Windows.SendTypeItem();
			sendTypeItem.ID = 0;
			sendTypeItem.Name = "低";
			list.Add(sendTypeItem);
			LanveNo.AreaTool.Windows.SendTypeItem sendTypeItem2 = new LanveNo.AreaTool.Windows.SendTypeItem();
			sendTypeItem2.ID = 1;
			sendTypeItem2.Name = "高";
			list.Add(sendTypeItem2);
			LanveNo.AreaTool.Windows.SendTypeItem sendTypeItem3 = new LanveNo.AreaTool.Windows.SendTypeItem();
			sendTypeItem3.ID = 2;
			sendTypeItem3.Name = "低低";
			list.Add(sendTypeItem3);
			LanveNo.AreaTool.Windows.SendTypeItem sendTypeItem4 = new LanveNo.AreaTool.Windows.SendTypeItem();
			sendTypeItem4.ID = 3;
			sendTypeItem4.Name = "高高";
			list.Add(sendTypeItem4);
			return list;
		}
		public override string ToString()
		{
			// Returns null if Name was never set.
			return this.Name;
		}
	}
}
