/*
 * Holds image paths and colors for a combo-box item and gives a binding either the normal or the
 * selected pair, depending on Selected. Only the Selected setter raises PropertyChanged. It names
 * NormalImage and NormalImageColor, so bound views re-read both getters and pick up the swapped
 * values.
 */
using System.ComponentModel;

namespace SmartMouseController
{
	/// <summary>
	/// 下拉框显示用类，根据状态自动切换显示的图片和显示颜色
	/// </summary>
	public class AutoImageAndTextComboBox : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		#region private  params 
		private string mouseoverImage = null;
		private string normalImage = null;
		private string selectImage = null;
		private string normalImageColor = null;
		private string selectImageColor = null;
		/// <summary>
		/// Decides which stored image and color the NormalImage and NormalImageColor getters
		/// return. It stays false until Selected is assigned.
		/// </summary>
		bool bselected = false;
		#endregion

		public AutoImageAndTextComboBox()
		{

		}

		public string MouseOverImage
		{
			get
			{
				return mouseoverImage;
			}
			set
			{
				mouseoverImage = value;
			}
		}

		public string NormalImageColor
		{
			// While selected, this returns selectImageColor, so the value read back can differ
			// from the one just set: set NormalImageColor to red, SelectImageColor to blue,
			// select, and the getter yields blue.
			get
			{
				if (bselected)
				{
					return selectImageColor;
				}
				else
					return normalImageColor;
			}
			set
			{
				normalImageColor = value;
			}
		}

		public string SelectImageColor
		{
			get
			{
				return selectImageColor;
			}
			set
			{
				selectImageColor = value;
			}
		}

		public string NormalImage
		{
			get
			{
				if (bselected)
				{
					return selectImage;
				}
				else
					return normalImage;
			}
			set
			{
				normalImage = value;
			}
		}

		public bool Selected
		{
			get
			{
				return bselected;
			}

			set
			{
				bselected = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("NormalImage"));
					PropertyChanged(this, new PropertyChangedEventArgs("NormalImageColor"));
				}
			}
		}

		public string SelectImage
		{
			get
			{
				return selectImage;
			}

			set
			{
				selectImage = value;
			}
		}
	}
}
