// Stand-in for DevExpress XtraReports (WinForms) as 001's ReportEdit calls it: XtraReport (layout file, data
// source, parameters) and the end-user designer XRDesignForm. The layout (.repx) is kept as read and written
// back as it is; the designer is a WinForms form that shows the report's data and parameters and saves the
// layout to its panel's FileName (asking for one when it is empty). A FileName whose file was never written is
// cleared when the form closes, which the caller reads as "nothing saved".
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using DevExpress.XtraReports.Design.Commands;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        private byte[] m_Layout;

        public XtraReport()
        {
            Parameters = new ParameterCollection();
        }

        public object DataSource { get; set; }
        public ParameterCollection Parameters { get; private set; }

        /// <summary>Reads a layout file. An XML layout's parameters are the Name attributes of the items under &lt;Parameters&gt;.</summary>
        public static XtraReport FromFile(string path, bool loadState)
        {
            XtraReport report = new XtraReport();
            report.m_Layout = File.ReadAllBytes(path);
            try
            {
                XDocument layout = XDocument.Load(new MemoryStream(report.m_Layout));
                foreach (XElement item in layout.Descendants("Parameters").Elements())
                {
                    string name = (string)item.Attribute("Name");
                    if (name != null)
                        report.Parameters.Add(new Parameter { Name = name });
                }
            }
            catch (XmlException)
            {
            }
            return report;
        }

        /// <summary>Writes the layout as read; a new report writes an XML layout naming its parameters.</summary>
        internal void SaveLayout(string path)
        {
            if (m_Layout == null)
                new XElement("XtraReportsLayoutSerializer", new XElement("Parameters",
                    Parameters.Select(p => new XElement("Item", new XAttribute("Name", p.Name ?? string.Empty))))).Save(path);
            else
                File.WriteAllBytes(path, m_Layout);
        }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>The parameter of that name, null if none.</summary>
        public Parameter this[string name]
        {
            get { return this.FirstOrDefault(p => p.Name == name); }
        }
    }
}

namespace DevExpress.XtraReports.Design.Commands
{
    public class MenuCommandEventArgs : EventArgs
    {
    }

    public delegate void MenuCommandEventHandler(object sender, MenuCommandEventArgs e);
}

namespace DevExpress.XtraReports.UserDesigner
{
    /// <summary>One open report in the designer; CommandStatusChanged is raised after each save.</summary>
    public class XRDesignPanel
    {
        public XRDesignPanel()
        {
            FileName = string.Empty;
        }

        public string FileName { get; set; }
        public event MenuCommandEventHandler CommandStatusChanged;
        internal XtraReport Report { get; set; }

        internal void Save()
        {
            Report.SaveLayout(FileName);
            MenuCommandEventHandler handler = CommandStatusChanged;
            if (handler != null)
                handler(this, new MenuCommandEventArgs());
        }
    }

    public class XRDesignMdiController
    {
        public XRDesignPanel ActiveDesignPanel { get; internal set; }
    }

    public class XRDesignForm : Form
    {
        private readonly DataGridView m_Data = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Label m_Parameters = new Label { Dock = DockStyle.Bottom, AutoSize = true };

        public XRDesignForm()
        {
            Text = "报表设计";
            Width = 800;
            Height = 600;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Button save = new Button { Text = "保存", AutoSize = true };
            Button saveAs = new Button { Text = "另存为", AutoSize = true };
            save.Click += (s, e) => Save(false);
            saveAs.Click += (s, e) => Save(true);
            buttons.Controls.AddRange(new Control[] { save, saveAs });
            Controls.Add(m_Data);
            Controls.Add(m_Parameters);
            Controls.Add(buttons);
            DesignMdiController = new XRDesignMdiController();
        }

        public XRDesignMdiController DesignMdiController { get; private set; }

        public XRDesignPanel ActiveDesignPanel
        {
            get { return DesignMdiController.ActiveDesignPanel; }
        }

        public void OpenReport(XtraReport report)
        {
            DesignMdiController.ActiveDesignPanel = new XRDesignPanel { Report = report };
            m_Data.DataSource = report.DataSource;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ActiveDesignPanel != null)
                m_Parameters.Text = string.Join("  ", ActiveDesignPanel.Report.Parameters.Select(p => p.Name + " = " + p.Value));
        }

        private void Save(bool askName)
        {
            XRDesignPanel panel = ActiveDesignPanel;
            if (panel == null)
                return;
            if (askName || string.IsNullOrEmpty(panel.FileName))
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = "报表布局 (*.repx)|*.repx", FileName = panel.FileName })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    panel.FileName = dialog.FileName;
                }
            }
            panel.Save();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            XRDesignPanel panel = ActiveDesignPanel;
            if (panel != null && !string.IsNullOrEmpty(panel.FileName) && !File.Exists(panel.FileName))
                panel.FileName = string.Empty;
            base.OnFormClosed(e);
        }
    }
}
