/*
 * Builds the dialog's controls on construction; its buttons close it through their preset
 * DialogResult values, which the caller reads.
 */
using DaldaLia.Utils;
using System;
using System.Windows.Forms;

namespace DaldaLia.ExtendedCommands {
    internal partial class MeasureDivideForm: Form {
        public MeasureDivideForm() {
            InitializeComponent();            
        }

        private void btnCancel_Click(object sender,EventArgs e) {
        }

        private void btnOK_Click(object sender,EventArgs e) {
        }                
    }
}
