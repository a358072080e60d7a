/*
 * Edits the name of one drug row in place: a public constructor takes a radiopharmaceutical or an
 * intervention item and copies its name into the text box, and OK writes the text back into that
 * same item, sets IsClickOKBtn and closes. Closing any other way leaves the item unchanged and
 * IsClickOKBtn false.
 */
using System.Windows;

namespace NovelSPECTAcqParamControl
{
    /// <summary>
    /// 添加或编辑一种药物的名称
    /// </summary>
    public partial class DrugInfoSettingDialog : Window
    {
        public RadiopharMaceuticalItem m_radiopharMaceuticalItem;
        public InterventionDrugItem m_interventionDrugItem;

        /// <summary>
        /// True once OK has written the name into the item.
        /// </summary>
        public bool IsClickOKBtn { get; private set; }

        public DrugInfoSettingDialog(bool isAdd, string drugType, RadiopharMaceuticalItem radiopharMaceuticalItem)
            : this(isAdd, drugType)
        {
            m_radiopharMaceuticalItem = radiopharMaceuticalItem;
            this.drugName_tbx.Text = radiopharMaceuticalItem.RadiopharMaceuticalName;
        }

        public DrugInfoSettingDialog(bool isAdd, string drugType, InterventionDrugItem interventionDrugItem)
            : this(isAdd, drugType)
        {
            m_interventionDrugItem = interventionDrugItem;
            this.drugName_tbx.Text = interventionDrugItem.InterventionDrugName;
        }

        private DrugInfoSettingDialog(bool isAdd, string drugType)
        {
            InitializeComponent();
            // Any drugType other than exactly "RadiopharMaceutical" gets the intervention-drug
            // title, and isAdd picks the add or the edit wording.
            this.Title = (isAdd ? "添加" : "编辑") + (drugType == "RadiopharMaceutical" ? "放射性药物" : "介入药物");
        }

        private void OK_btn_Click(object sender, RoutedEventArgs e)
        {
            // Each public constructor sets only one item field, so a null radiopharmaceutical
            // field means the intervention item is being edited.
            if (m_radiopharMaceuticalItem != null)
            {
                m_radiopharMaceuticalItem.RadiopharMaceuticalName = this.drugName_tbx.Text;
            }
            else
            {
                m_interventionDrugItem.InterventionDrugName = this.drugName_tbx.Text;
            }
            IsClickOKBtn = true;
            this.Close();
        }
    }
}
