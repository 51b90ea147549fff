/*
 * Lets the Windows Forms designer treat the content panel of either collapsible panel as a child
 * area of its own, named WorkingArea, so controls can be dropped into it at design time.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Security.Permissions;


namespace Calsaria.Support.Controls
{
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class CollapsiblePanelDesigner : ParentControlDesigner
	{
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			if (this.Control is CollapsiblePanel control)
			{
				EnableDesignMode(control.ContentArea, "WorkingArea");
			}
			if (this.Control is CollapsiblePanelHorizontal horizontalPanel)
			{
				EnableDesignMode(horizontalPanel.ContentArea, "WorkingArea");
			}
		}
	}
}
