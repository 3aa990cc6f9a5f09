/*
 * Acts as a factory for the tool's WPF user controls: each public method builds a new control
 * instance on every call and returns it typed only as the base UserControl, so callers never see
 * the concrete type. Only LogicEquipList is given this AreaTool instance, which hands that control
 * a reference back to it. The class keeps no state other than the subscriber list of
 * ConfiginfoChangedEx.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Windows;
using System.Windows.Forms;
using LanveNo.DllBase;
namespace LanveNo.AreaTool
{
    public class AreaTool
    {

        #region CommResource
        public System.Windows.Controls.UserControl CommResource()
        {
            System.Windows.Controls.UserControl CommUserControl = new LanveNo.AreaTool.Controls.CommResource();

            return CommUserControl;
        }
        #endregion

        #region EquipmentType
        public System.Windows.Controls.UserControl EquipmentType()
        {
            System.Windows.Controls.UserControl CommUserControl = new LanveNo.AreaTool.Controls.EquipmentType();
            return CommUserControl;
        }
        #endregion

        #region LogicEquipList
        public System.Windows.Controls.UserControl LogicEquipList()
        {
            System.Windows.Controls.UserControl CommUserControl = new LanveNo.AreaTool.Controls.LogicEquipList(this);
            return CommUserControl;
        }
        #endregion

        #region Linkage
        public System.Windows.Controls.UserControl Linkage()
        {
            System.Windows.Controls.UserControl CommUserControl = new LanveNo.AreaTool.Controls.Linkage();
            return CommUserControl;
        }

        #endregion
        public System.Windows.Controls.UserControl ModuleMenu()
        {
            System.Windows.Controls.UserControl CommUserControl = new LanveNo.AreaTool.Controls.ModuleMenu();
            return CommUserControl;
        }

        #region ReportList



        public System.Windows.Controls.UserControl ReportList()
        {
            return new Controls.ReportList();
        }

        #endregion

        #region ModuleList

        public System.Windows.Controls.UserControl ModuleList()
        {
            return new Controls.ModuleList();
        }

        #endregion

        #region ConfiginfoChangedEx

        /// <summary>
        /// Subscribers receive the boxed show flag as the first argument, not the AreaTool
        /// instance, so they must cast it back to bool.
        /// </summary>
        public event Action<object, EventArgs> ConfiginfoChangedEx;
        public void SplashScreenWrapperDo(bool show)
        {
            // Does nothing if no handler has subscribed to ConfiginfoChangedEx.
            Action<object, EventArgs> handler = ConfiginfoChangedEx;
            // Copying the delegate to a local before the null check means an unsubscribe on
            // another thread between the check and the call cannot leave it null.
            if (handler != null) handler(show, new EventArgs());
        }

        #endregion
    }
}
