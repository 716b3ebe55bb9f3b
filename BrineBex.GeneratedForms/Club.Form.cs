/*
 * Fills the club control's text boxes and check box from an object array, reading positions one to
 * eight and showing database nulls as empty text in the optional fields.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BrineBex.GeneratedForms
{
    public partial class Club : UserControl
    {
        #region Construction

        /// <summary>
        /// Calls the parameterless constructor first so the controls exist before they are filled;
        /// position zero is never read.
        /// </summary>
        public Club(object[] data)
            : this()
        {
            tb_Name.Text = (string)data[1];
            tb_Abbrev.Text = (string)data[2];
            // Only positions three to seven are checked for DBNull; a DBNull at position one, two
            // or eight throws when cast.
            tb_URL.Text = data[3].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[3];
            tb_LogoURL.Text = data[4].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[4];
            tb_PhoneNumber.Text = data[5].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[5];
            tb_FaxNumber.Text = data[6].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[6];
            tb_Details.Text = data[7].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[7];
            chkb_IsManaged.Checked = (bool)data[8];
        }

        #endregion // Construction
    }
}
