using System;
using System.Windows;

namespace C__ToPseudoCode
{
    /// <summary>
    /// Lógica de interacción para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
        private void btnConvertir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPseudocodigo.Text = Convertidor.Convertido(txtOriginal.Text, txtNombre.Text);
            }
            catch (Exception ex)
            {
                // Convertido lanza la excepcion cuando el usuario cancela el aviso de las llaves.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
