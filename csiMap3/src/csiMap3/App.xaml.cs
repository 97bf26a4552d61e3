using System.Windows;

namespace csiMap3 {
	/// <summary>
	/// Logica di interazione per App.xaml
	/// </summary>
	public partial class App : Application {
	}
}
