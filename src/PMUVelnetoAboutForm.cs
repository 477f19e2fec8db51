/*
 * Fills the base About form's brand fields from assembly information and Brand settings, with the
 * EULA file resolved beside the executable. The background image is read from a resource embedded
 * in this assembly and looked up by its full manifest name.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

namespace PaperManagementApplication
{
    class PMUVelnetoAboutForm : VelnetoForms.VelnetoAboutForm
    {
        public PMUVelnetoAboutForm()
            : base()
        {
            this.SubBrand = AssemblyInfo.Product;
            this.Version = AssemblyInfo.Version;
            this.EulaStatement = Properties.Brand.Default.EulaStatement;
            this.EulaLinkText = Properties.Brand.Default.EulaLinkText;
            this.EulaFile = Application.StartupPath + @"\" + Properties.Brand.Default.EulaLinkTarget;
            this.LegalStatement = AssemblyInfo.Copyright + "  " + AssemblyInfo.Trademark;
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            this.BackgroundImage = Image.FromStream(thisAssembly.GetManifestResourceStream("PaperManagementApplication.Resources.PMU_Velneto_About.bmp"));
        }
    }
}
