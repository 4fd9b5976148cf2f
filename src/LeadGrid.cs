/*
 * Grid bound to a lead list, rebound after each change because a plain List raises no change
 * events.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin.LansaRio
{
    public class LeadGrid : DataGridView
    {
        private List<Lead> datas = new List<Lead>();

        public List<Lead> Datas
        {
            get { return datas; }
            set { datas = value; ShowDatas(); }
        }

        public void AddData(Lead lead)
        {
            datas.Add(lead);
            ShowDatas();
        }

        private void ShowDatas()
        {
            // Clearing first forces a rebind to the same list.
            DataSource = null;
            DataSource = datas;
        }
    }
}
