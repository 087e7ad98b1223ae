namespace LANTEREL.ShpViewer.Properties
{
	/// <summary>
	/// Resources.resx 의 아이콘과 이미지에 접근하는 강력한 형식의 리소스 클래스
	/// </summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("LANTEREL.ShpViewer.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static System.Drawing.Icon LANTEREL32I
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("LANTEREL32I"); }
		}

		internal static System.Drawing.Icon ICO_NEW_DOCUMENT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_NEW_DOCUMENT"); }
		}

		internal static System.Drawing.Icon ICO_OPEN_DOCUMENT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_OPEN_DOCUMENT"); }
		}

		internal static System.Drawing.Icon ICO_SAVE_DOCUMENT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_SAVE_DOCUMENT"); }
		}

		internal static System.Drawing.Icon ICO_ADD_LAYER
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_ADD_LAYER"); }
		}

		internal static System.Drawing.Icon ICO_EXIT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_EXIT"); }
		}

		internal static System.Drawing.Icon ICO_LEGEND
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_LEGEND"); }
		}

		internal static System.Drawing.Icon ICO_DTABLE
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_DTABLE"); }
		}

		internal static System.Drawing.Icon ICO_ZOOM_IN
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_ZOOM_IN"); }
		}

		internal static System.Drawing.Icon ICO_ZOOM_OUT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_ZOOM_OUT"); }
		}

		internal static System.Drawing.Icon ICO_MOVE
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_MOVE"); }
		}

		internal static System.Drawing.Icon ICO_FULL_EXTENT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_FULL_EXTENT"); }
		}

		internal static System.Drawing.Icon ICO_PREV_EXTENT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_PREV_EXTENT"); }
		}

		internal static System.Drawing.Icon ICO_NEXT_EXTENT
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_NEXT_EXTENT"); }
		}

		internal static System.Drawing.Icon ICO_SELECT_FEATURE
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_SELECT_FEATURE"); }
		}

		internal static System.Drawing.Icon ICO_CLEAR_FEATURE
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_CLEAR_FEATURE"); }
		}

		internal static System.Drawing.Icon ICO_CURSOR
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_CURSOR"); }
		}

		internal static System.Drawing.Icon ICO_INFORMATION
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_INFORMATION"); }
		}

		internal static System.Drawing.Icon ICO_DIST_MEASURE
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_DIST_MEASURE"); }
		}

		internal static System.Drawing.Icon ICO_MEASURE
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_MEASURE"); }
		}

		internal static System.Drawing.Icon ICO_HELP
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ICO_HELP"); }
		}

		internal static System.Drawing.Bitmap IMG_ZOOM_SELECTION
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IMG_ZOOM_SELECTION"); }
		}

		internal static System.Drawing.Bitmap IMG_SEL_COLOR
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IMG_SEL_COLOR"); }
		}

		internal static System.Drawing.Bitmap IMG_EXP_NGI
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IMG_EXP_NGI"); }
		}

		internal static System.Drawing.Bitmap IMG_EXP_GML
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IMG_EXP_GML"); }
		}

		internal static System.Drawing.Bitmap IMG_EXP_KML
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IMG_EXP_KML"); }
		}

		internal static System.Drawing.Bitmap IMG_STOP_EARTH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IMG_STOP_EARTH"); }
		}

		internal static System.Drawing.Bitmap IMG_ROT_EARTH
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IMG_ROT_EARTH"); }
		}
	}
}
