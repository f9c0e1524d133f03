/*
 * Holds the application's saved user preferences as public fields and stores them as JSON. The
 * constructor sets the defaults. LoadFromFile deserializes a saved file, then moves the main
 * window back onto the primary screen and raises its size to a minimum, while SaveToFile writes
 * the current state out. ColumnSettings pairs a column title with its width for ColumnSettingDict.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Manina.Windows.Forms;
using System.IO;
using System.Drawing;
using Newtonsoft.Json;

namespace RalroVo
{
	public class ColumnSettings
	{
		public string Title;
		public int Width;
		
		public ColumnSettings(string title, int width)
		{
			Title = title;
			Width = width;
		}
	}
	
	public class AppSettings
	{
		public Manina.Windows.Forms.View ImageListView_View;
		public Manina.Windows.Forms.SortOrder ImageListView_SortOrder;
		public string ImageListView_SortColumnText;
		public bool IsHideEmptyGroups;
		public bool IsHideDeletedImages;
		public bool IsShowImageType;
		
		public bool MainWindow_IsMaximized;
		public int  ZoomValue;
		public int  GalleryZoomValue;
		public SortParameter.SortByEnum ImageListView_SortBy;
		public Dictionary<string , ColumnSettings> ColumnSettingDict;
		public SearchParameter          SearchParameter;
		public bool                     IsCheckForUpdateOnStart;
		public bool                     IsSaveLastSearch;
		public bool                     IsAutoOpenLastOpened;
		public bool                     IsSaveLastSearchSettings;
		public Point MainForm_Location;
		public Size  MainForm_Size;
		public DeleteSettings           DeleteSettings;
		public LogSettings              LogSettings;
		public AutoMarkSettings         AutoMarkSettings;
		public string                   LastDBFolderName;
		public int RunCount;
		public bool IsDisableSearchLog;
		public ConfirmationSettings     ConfirmationSettings;
		// Serialize to JSON
		public void SaveToFile(string fn)
		{
			// Json.NET writes the public fields, so any public field added to this class becomes
			// part of the saved file.
			File.WriteAllText(fn, JsonConvert.SerializeObject(this));
		}

		public static AppSettings LoadFromFile(string fn)
		{
			string contents = File.ReadAllText(fn);
			// Json.NET creates the object through the parameterless constructor, so keys missing
			// from the file keep the constructor's defaults.
			AppSettings appSettings =  Newtonsoft.Json.JsonConvert.DeserializeObject<AppSettings>(contents);
			Rectangle screenBounds = Screen.PrimaryScreen.Bounds;

			// Only the primary screen's bounds are checked. A negative coordinate, or a left edge
			// within the last 20 pixels horizontally (50 vertically), resets the position to (200,
			// 100). Example on a 1920-wide screen: X 1900 stays, X 1901 resets.
			if (appSettings.MainForm_Location.X < 0 || appSettings.MainForm_Location.X > screenBounds.Width-20)
			{
				appSettings.MainForm_Location.X = 200;
				appSettings.MainForm_Location.Y = 100;
			}
			
			if (appSettings.MainForm_Location.Y < 0 || appSettings.MainForm_Location.Y > screenBounds.Height-50)
			{
				appSettings.MainForm_Location.X = 200;
				appSettings.MainForm_Location.Y = 100;
			}
			
			// Sizes below 700x500 are raised to that minimum, each dimension checked separately.
			if (appSettings.MainForm_Size.Width < 700)
				appSettings.MainForm_Size.Width = 700;
			
			if (appSettings.MainForm_Size.Height < 500)
				appSettings.MainForm_Size.Height = 500;
			
			return appSettings;
		}

		public AppSettings()
		{
				// Nested settings objects and the column dictionary start non-null here;
				// LastDBFolderName is left null.
				ImageListView_View = Manina.Windows.Forms.View.Thumbnails;
				ImageListView_SortBy = SortParameter.SortByEnum.TotalFileSize;
				ImageListView_SortOrder = Manina.Windows.Forms.SortOrder.None;
				ImageListView_SortColumnText = "";
				IsHideDeletedImages = true;
				IsHideEmptyGroups = true;
				IsShowImageType = false;
				MainWindow_IsMaximized = false;
				ZoomValue = 128;
				GalleryZoomValue = 100;
				ColumnSettingDict = new Dictionary<string , ColumnSettings>();
				IsCheckForUpdateOnStart = false;
				IsSaveLastSearch = false;
				IsSaveLastSearchSettings = true;
				SearchParameter = new SearchParameter();
				DeleteSettings = new DeleteSettings();
				MainForm_Size = new Size(766, 529);
				MainForm_Location = new Point(200, 100);
				LogSettings = new LogSettings();
				AutoMarkSettings = new AutoMarkSettings();
				RunCount = 0;
				IsDisableSearchLog = false;
				IsAutoOpenLastOpened = false;
				ConfirmationSettings = new ConfirmationSettings();
		}
	}
}
