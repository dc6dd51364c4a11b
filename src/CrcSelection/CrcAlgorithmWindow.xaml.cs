/*
 * Shows a dialog listing five fixed CRC choices, all with null parameters and Reflection set. The
 * list and the current pick are exposed as properties bound from XAML. OK closes with DialogResult
 * true, and Cancel closes and resets the pick to the first entry.
 */
namespace CrcSelection
{
	using CrcModels;
	using DevExpress.Xpf.Core;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	internal partial class CrcAlgorithmWindow : DXWindow
	{
		public CrcAlgorithmWindow()
		{
			InitializeComponent();
			List<CrcAlgorithm> list = new List<CrcAlgorithm>();
			CrcAlgorithm[] array = new CrcAlgorithm[5]
			{
				new CrcAlgorithm
			{
				Name = "All Algorithms",
				Polynomial = null,
				IV = null,
				XorV = null,
				Reflection = true
			},
				new CrcAlgorithm
			{
				Name = "CRC8",
				Polynomial = null,
				IV = null,
				XorV = null,
				Reflection = true
			},
				new CrcAlgorithm
			{
				Name = "CRC16",
				Polynomial = null,
				IV = null,
				XorV = null,
				Reflection = true
			},
				new CrcAlgorithm
			{
				Name = "CRC32",
				Polynomial = null,
				IV = null,
				XorV = null,
				Reflection = true
			},
				new CrcAlgorithm
			{
				Name = "Custom",
				Polynomial = null,
				IV = null,
				XorV = null,
				Reflection = true
			}
			};
			int index = 0;
			foreach (CrcAlgorithm item in array)
			{
				// Inserting at the running index appends, so the list keeps the array's order with
				// All Algorithms first.
				list.Insert(index++, item);
			}
			SelectedItem = list[0];
			Items = list;
			// The window is its own binding source, set once both are filled, so the XAML bindings
			// to Items and SelectedItem first evaluate against them.
			DataContext = this;
		}

		public List<CrcAlgorithm> Items
		{
			get;
			private set;
		}

		public CrcAlgorithm SelectedItem
		{
			get;
			set;
		}

		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
			IEnumerable<CrcAlgorithm> items = Items;
			// The reset runs after Close, so a caller reading SelectedItem afterwards sees All
			// Algorithms, not the abandoned pick.
			SelectedItem = items?.FirstOrDefault();
		}
	}
}
