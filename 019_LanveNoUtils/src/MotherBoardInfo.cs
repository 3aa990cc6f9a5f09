/*
 * Holds three settable text values, a manufacturer, a product and a serial number, each stored in
 * a private backing field.
 */
using System.Management;
namespace LanveNo.Utils
{
    /// <summary>
    /// 计算机硬件信息
    /// </summary>
    public class MotherBoardInfo
    {
        /// <summary>
        /// Each backing field starts as null, so reading a property before it is assigned returns
        /// null rather than an empty string.
        /// </summary>
        string _Manufacturer = null;
        string _Product = null;
        string _SerialNumber = null;

        /// <summary>
        /// 制造商
        /// </summary>
        public string Manufacturer { get => _Manufacturer; set => _Manufacturer = value; }
        /// <summary>
        /// 货号
        /// </summary>
        public string Product { get => _Product; set => _Product = value; }
        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNumber { get => _SerialNumber; set => _SerialNumber = value; }
    }
}
