/*
 * Lets the user edit SMS text per message type. Each type's button opens a shared panel preloaded
 * with the text kept in that button's Tag, and closing writes the edited text back into the Tag of
 * the button that strTaxType names. strTaxType links open and close, so a close must follow an
 * open; an unmatched value stores nothing.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    public partial class INPUTCONFIG : Form
    {
        void btn_sms_NoTax_Click(object sender, EventArgs e)
        {
            lbl_sms_contents.Text = strTaxType = "계산서";
            // A Tag that was never set shows an empty editor instead of throwing.
            tb_sms_content.Text = btn_sms_NoTax.Tag == null ? "" : btn_sms_NoTax.Tag.ToString();
            panel_SMS.Visible = true;
            tb_sms_content.Focus();
        }

        void btn_sms_NoTaxRe_Click(object sender, EventArgs e)
        {
            lbl_sms_contents.Text = strTaxType = "수정계산서";
            tb_sms_content.Text = btn_sms_NoTaxRe.Tag == null ? "" : btn_sms_NoTaxRe.Tag.ToString();
            panel_SMS.Visible = true;
            tb_sms_content.Focus();
        }
        
        void btn_sms_close_Click(object sender, EventArgs e)
        {
            panel_SMS.Visible = false;
            // The label string set on open picks the button to save into, so each case must match
            // its open handler's string exactly.
            switch (strTaxType)
            {
                case "세금계산서":
                    btn_sms_Tax.Tag = tb_sms_content.Text;
                    break;

                case "수정세금계산서":
                    btn_sms_TaxRe.Tag = tb_sms_content.Text;
                    break;

                case "계산서":
                    btn_sms_NoTax.Tag = tb_sms_content.Text;
                    break;

                case "수정계산서":
                    btn_sms_NoTaxRe.Tag = tb_sms_content.Text;
                    break;

                case "팩스":
                    btn_sms_Fax.Tag = tb_sms_content.Text;
                    break;
            }
        }
         
        private void chk_SMS_FAX_CheckedChanged(object sender, EventArgs e) {
            // Unchecking disables both the fax number box and its message button, so the fax text
            // can't be opened for editing.
            btn_sms_Fax.Enabled = txt_SMS_FAX.Enabled = chk_SMS_FAX.Checked;
        }

        void btn_sms_Fax_Click(object sender, EventArgs e)
        {
            lbl_sms_contents.Text = strTaxType = "팩스";
            tb_sms_content.Text = btn_sms_Fax.Tag == null ? "" : btn_sms_Fax.Tag.ToString();
            panel_SMS.Visible = true;
            tb_sms_content.Focus();
        }
    }
}
