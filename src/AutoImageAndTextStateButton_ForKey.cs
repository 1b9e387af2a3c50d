/*
 * Backs a key button's image binding: NormalImage yields the selected or the normal path according
 * to Selected. Setting Selected raises PropertyChanged for NormalImage alone, so a bound image
 * swaps.
 */
using System.ComponentModel;

namespace SmartMouseController
{
	public class AutoImageAndTextStateButton_ForKey : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		#region private  params 
		private string mouseoverImage = null;
		private string normalImage = null;
		private string selectImage = null;
		bool bselected = false;
		#endregion

		public AutoImageAndTextStateButton_ForKey()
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
				// The notification fires on every assignment, even when the value is unchanged.
				bselected = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("NormalImage"));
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
