/*
 * Describes one column of a data grid: the field it binds to, its header, minimum and current
 * width, editability, visibility, an optional time format, an optional item source with value and
 * display member names, and a cell template type. The defaults make a new column visible and
 * read-only, 150 wide with a minimum of 60.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace LanveNo.Model
{
    public class GridColumnTemplate 
    {
        private string _Name;
		private string _FieldName;
        /// <summary>
        /// MinWidth and Width are not checked against each other, so a Width below MinWidth is
        /// accepted here.
        /// </summary>
        private double _MinWidth = 60;
        private double _Width = 150;
		private string _Header;
		private bool _ReadOnly = true;
        private string _TimeStringFormat;
        private bool _IsVisible = true;

        /// <summary>
        /// ItemsSource, ValueMember and DisplayMember are independent, none of them is required,
        /// and nothing here checks that the member names exist on the items.
        /// </summary>
        private IEnumerable _ItemsSource;
        private string _ValueMember;
        private string _DisplayMember;

        public string Name
		{
			set{ _Name=value;}
			get{return _Name;}
		}

        public string FieldName
        {
            set { _FieldName = value; }
            get { return _FieldName; }
        }

        public double MinWidth
        {
            set { _MinWidth = value; }
            get { return _MinWidth; }
        }
        public double Width
        {
            set { _Width = value; }
            get { return _Width; }
        }
		public string Header
		{
			set{ _Header=value;}
			get{return _Header;}
		}

		public bool ReadOnly
		{
			set{ _ReadOnly=value;}
			get{return _ReadOnly;}
		}

        public string TimeStringFormat
        {
            set { _TimeStringFormat = value; }
            get { return _TimeStringFormat; }
        }

        public bool IsVisible
        {
            set { _IsVisible = value; }
            get { return _IsVisible; }
        }

        public IEnumerable ItemsSource
        {
            set { _ItemsSource = value; }
            get { return _ItemsSource; }
        }
        
        public string ValueMember
        {
            set { _ValueMember = value; }
            get { return _ValueMember; }
        }        
        public string DisplayMember
        {
            set { _DisplayMember = value; }
            get { return _DisplayMember; }
        }

        /// <summary>
        /// CellTemplateType is an auto-property that stays null unless a caller sets it.
        /// </summary>
        public Type CellTemplateType { get; set; }
	}
}
