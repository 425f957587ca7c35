/*
 * Shows the client version in the About control by setting tbVersion to "V" plus
 * GlobalUser.Version once the control has loaded.
 */
using CymeDor.Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CymeDor.Client.UserControls
{
    public partial class About : UserControl
    {
        public About()
        {
            InitializeComponent();
            this.Loaded += (a, b) =>
            {
                this.tbVersion.Text = "V" + GlobalUser.Version;
            };
        }
    }
}
