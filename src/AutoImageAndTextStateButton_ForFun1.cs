/*
 * Holds a button's image paths and colors and gives a binding the selected or the normal image and
 * color, chosen by Selected. Assigning Selected is the one place that raises PropertyChanged. It
 * names NormalImage and NormalImageColor so bound views re-read both getters.
 */
using System.ComponentModel;

namespace SmartMouseController
{
	public class AutoImageAndTextStateButton_ForFun1 : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		#region private  params 
		private string mouseoverImage = null;
		private string normalImage = null;
		private string selectImage = null;
		private string normalImageColor = null;
		private string selectImageColor = null;
		bool bselected = false;
		#endregion

		public AutoImageAndTextStateButton_ForFun1()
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
			// While selected, this returns selectImageColor, not the value given to this
			// property's setter.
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
				// The field is updated even when nothing subscribes. Both notifications fire on
				// every assignment, even when the value is unchanged.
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
