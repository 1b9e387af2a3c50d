/*
 * Backs a state button's image binding: NormalImage returns the selected or the normal path
 * according to Selected. Setting Selected raises PropertyChanged for NormalImage only, so a bound
 * image swaps; the other properties are plain storage.
 */
using System.ComponentModel;

namespace SmartMouseController
{
	public class AutoImageAndTextStateButton_ForFun : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		#region private  params 
		private string mouseoverImage = null;
		private string normalImage = null;
		private string selectImage = null;
		bool bselected = false;
		#endregion

		public AutoImageAndTextStateButton_ForFun()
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
			// Reads bselected on every call, so the result follows the latest Selected value.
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
