/*
 * Supplies ImageListView with thumbnails, source paths and detail columns for items tagged with a
 * TFileRecord. It uses FreeImage to decode files and DFThumbnailDB stores as a thumbnail cache.
 * Thumbnail requests from the control go through GetThumbnail into imageListView_GetThumbnail,
 * which tries the cache first, then decodes the file, returns a copy at the requested size and may
 * store a larger copy at maxThumbnailSize. CacheThumbnail and SaveThumbnailToDB fill a store ahead
 * of display along the same decode path. All three decode paths share maxThumbnailSize and the
 * caller's semaphore, which is taken only for files over 5 MiB.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Manina.Windows.Forms;
using static Manina.Windows.Forms.Utility;
using FreeImageAPI;
using RalroVo;
using FentaVex.ImageLibrary;
using NLog;
using DetailTuple = Manina.Windows.Forms.Utility.Tuple<Manina.Windows.Forms.ColumnType, string, object>;

namespace FentaVex.ImageListview.Adaptors
{
    class DFImageListAdaptor : ImageListView.ImageListViewItemAdaptor
    {
        /// <summary>
        /// Library name that the DllImport below resolves at run time.
        /// </summary>
        private const string FreeImageLibrary = "FreeImage";

        /// <summary>
        /// Declared directly against the native export by entry point name, rather than through the
        /// FreeImageAPI wrapper, taking a format value and returning a bool.
        /// </summary>
        [DllImport(FreeImageLibrary, EntryPoint = "FreeImage_FIFSupportsNoPixels")]
        public static extern bool FreeImage_FIFSupportsNoPixels(FREE_IMAGE_FORMAT fif);

        /// <summary>
        /// Replaces the store that imageListView_GetThumbnail reads for deleted records; passing
        /// null makes deleted records fall through to the normal cache-and-decode path.
        /// </summary>
        public void SetDeletedImageThumbnailDB(DFThumbnailDB deletedDb)
        {
            dfDeletedImageThumbnailDB = deletedDb;
        }

        /// <summary>
        /// Affects only later decodes, and only of JPEG files, since the flag is passed solely to
        /// FreeImageLoadJpegWithScale.
        /// </summary>
        public void SetExifRotate(bool val)
        {
            isAutoRotateExif = val;
        }

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set by Dispose; GetSourceImage, GetThumbnail and GetDetails check it first and return
        /// null once it is true.
        /// </summary>
        private bool disposed;
        private ImageListView mImageListView;
        /// <summary>
        /// Main thumbnail cache, keyed by file name, read or written by all three decode paths.
        /// </summary>
        private DFThumbnailDB dfThumbnailDB;
        public DFThumbnailDB dfDeletedImageThumbnailDB;
        /// <summary>
        /// Semaphore supplied by the caller and shared with it; this class waits and releases in
        /// try/finally pairs, and only for files larger than 5242880 bytes (5 MiB).
        /// </summary>
        private Semaphore trafficLight;
        /// <summary>
        /// Edge of the larger copy stored in the cache. It starts at 512 and only grows: when a
        /// request exceeds it, it becomes the request plus 128, so a 600 pixel request raises it to
        /// 728.
        /// </summary>
        private int maxThumbnailSize = 512;
        private bool isAutoRotateExif = false;

        /// <summary>
        /// Only stores references; the semaphore and both stores stay with the caller and are not
        /// disposed here.
        /// </summary>
        public DFImageListAdaptor(ImageListView owner, DFThumbnailDB db, DFThumbnailDB deletedDb, Semaphore sem, bool isautoexif = false) : base()
        {
            disposed = false;
            mImageListView = owner;
            dfThumbnailDB = db;
            trafficLight = sem;
            dfDeletedImageThumbnailDB = deletedDb;
            isAutoRotateExif = isautoexif;
        }

        /// <summary>
        /// Returns a FreeImage handle that the caller must Unload; on a failed load its IsNull is
        /// true.
        /// </summary>
        public static FIBITMAP FreeImageLoadJpegWithScale(string fn, int maxpixel, bool greyscale = false, bool isAutoRotateByExif = false)
        {
            FIBITMAP dib;
            FREE_IMAGE_FORMAT imageFormat = FREE_IMAGE_FORMAT.FIF_JPEG;

            // Shifting maxpixel into the high 16 bits asks the JPEG loader for a reduced decode
            // near that size; a request of 256 becomes 0x01000000, which is then ORed with
            // JPEG_FAST. The value must fit in 16 bits.
            int lig_load = (int)FREE_IMAGE_LOAD_FLAGS.JPEG_FAST
                                | (maxpixel << 16); // The reduction

            if (greyscale)
                lig_load |= (int)FREE_IMAGE_LOAD_FLAGS.JPEG_GREYSCALE;

            // Rotating by the EXIF orientation during load can swap the width and height of the
            // result.
            if (isAutoRotateByExif)
                lig_load |= (int)FREE_IMAGE_LOAD_FLAGS.JPEG_EXIFROTATE;

            dib = FreeImage.Load(imageFormat, fn, (FREE_IMAGE_LOAD_FLAGS)lig_load);
            return dib;
        }

        /// <summary>
        /// Fills the main cache for one record ahead of display and returns nothing. The cache
        /// check compares the stored image size, not a thumbnail size, with the requested edge, and
        /// a record flagged as modified is always rebuilt.
        /// </summary>
        public void CacheThumbnail(TFileRecord rec, Size size)
        {
            string fn = rec.name;
            long filesize = rec.size;
            // Files over 5242880 bytes (5 MiB) pass through the shared semaphore, so decodes of
            // large files are limited by its count.
            bool needslowdown = filesize > 5242880;
            Size originalImageSize = new Size(0, 0);
            int cachedLongerSide = 0;

            if (needslowdown)
                trafficLight.WaitOne();

            try
            {
                int maxsize = Math.Max(size.Width, size.Height);
                originalImageSize = dfThumbnailDB.GetImageSizeFromDb("filename", fn);
                cachedLongerSide = Math.Max(originalImageSize.Width, originalImageSize.Height);
                // For a 256 request, a stored size of 4000x3000 gives 4000, so the method returns;
                // a stored 0x0 means no entry and falls through. The finally block still releases
                // the semaphore on this early return.
                if (cachedLongerSide >= maxsize && cachedLongerSide > 0 && !rec.tempObjs.isModified)
                {
                    return;
                }
                // Clears any existing entry for this file name before the rebuilt one is saved
                // under a new GUID.
                dfThumbnailDB.DeleteFromDb("filename", fn);

                // Keeps the cache copy 128 pixels above the largest request seen so far.
                if (this.maxThumbnailSize < maxsize)
                    this.maxThumbnailSize = maxsize + 128;

                Stopwatch sw = new Stopwatch(); sw.Start();

                FIBITMAP dib = new FIBITMAP();
                FREE_IMAGE_FORMAT imageFormat = FreeImage.GetFileType(fn, 0);

                FIBITMAP thumbnailFib = new FIBITMAP();
                FIBITMAP tcacheThumbnnailDib = new FIBITMAP();
                // RAW files load only their embedded preview, JPEG files are decoded at reduced
                // scale, and every other format goes through LoadEx, which detects the type
                // itself.
                if (imageFormat == FREE_IMAGE_FORMAT.FIF_RAW)
                    dib = FreeImage.Load(imageFormat, fn, FREE_IMAGE_LOAD_FLAGS.RAW_PREVIEW);
                else if (imageFormat == FREE_IMAGE_FORMAT.FIF_JPEG)
                    dib = FreeImageLoadJpegWithScale(fn, maxsize, isAutoRotateByExif: isAutoRotateExif);
                else
                    dib = FreeImage.LoadEx(fn);

                // An unreadable or unsupported file leaves dib null, so nothing is cached and the
                // method ends without error.
                if (!dib.IsNull)
                {
                    thumbnailFib = FreeImage.MakeThumbnail(dib, maxsize);
                    tcacheThumbnnailDib = FreeImage.MakeThumbnail(dib, maxThumbnailSize);
                    FreeImage.Unload(dib);
                    FreeImage.Unload(thumbnailFib);
                    sw.Stop();
                    Bitmap thumbBmp = FreeImage.GetBitmap(tcacheThumbnnailDib);
                    string guid = Guid.NewGuid().ToString();
                    // The save runs on a background task, so the bitmap is handed to it and is not
                    // disposed here. Each call stores the entry under a new GUID, with the cache
                    // size that the bitmap was made at.
                    int cacheSize = maxThumbnailSize;
                    Task.Factory.StartNew(() => dfThumbnailDB.SaveThumbnailToDB(guid, fn, thumbBmp, cacheSize, cacheSize));
                    FreeImage.Unload(tcacheThumbnnailDib);
                }
                sw.Stop();
            }
            catch (Exception)
            {
                // Failures are only traced; the caller gets no signal, and the store may be left
                // without an entry for this file.
                ApplicationObject.TraceMessage("ERRRRIRIRIIOORR");
            }
            finally
            {
                // Releases only when WaitOne was called, keeping the semaphore count balanced on
                // every exit path.
                if (needslowdown)
                    trafficLight.Release();
            }
        }

        /// <summary>
        /// Produces the image shown for one item. Deleted records read only from the deleted-image
        /// store; others use the main cache when it is large enough, or else decode the file and
        /// may cache a larger copy. e.Error tells the caller whether an image was produced.
        /// </summary>
        public void imageListView_GetThumbnail(object sender, GetUnknownThumbnailEventArgs e)
        {
            Image thumbnail = null;
            long filesize = e.Item.FileSize;
            bool needslowdown = filesize > 5242880;
            var rec = (e.Item.Tag as TFileRecord);
            int pixelCount = 0;

            // Deleted records never touch the file or the semaphore; an error is reported unless
            // the deleted-image store still holds a thumbnail.
            if (rec.isDeleted && dfDeletedImageThumbnailDB != null)
            {
                try
                {
                    thumbnail = dfDeletedImageThumbnailDB.GetThumbnailFromDb("filename", e.Item.FileName);
                }
                catch (Exception ex)
                {
                    ApplicationObject.TraceMessage("Deleted" + ex.Message);
                }
                e.Image = thumbnail;
                e.Error = true;
                if (thumbnail != null)
                {
                    e.Error = false;
                }
                return;
            }

            if (needslowdown)
                trafficLight.WaitOne();
            try
            {
                // The requested edge is the longer side of the requested box, so a 160x120 request
                // asks for 160.
                int maxsize = Math.Max(e.ThumbSize.Width, e.ThumbSize.Height);
                thumbnail = dfThumbnailDB.GetThumbnailFromDb("filename", e.Item.FileName);
                if (thumbnail != null)
                {
                    // A cached thumbnail is reused only when its longer side is at least the
                    // requested size. The copy is scaled down to the requested size and then
                    // released. A cached thumbnail that is too small is deleted and rebuilt from
                    // the file.
                    if (Math.Max(thumbnail.Width, thumbnail.Height) >= maxsize)
                    {
                        FIBITMAP cachedDib = FreeImage.CreateFromBitmap(thumbnail as Bitmap);
                        FIBITMAP thumbnailFib = FreeImage.MakeThumbnail(cachedDib, maxsize);
                        e.Image = FreeImage.GetBitmap(thumbnailFib);
                        e.Error = false;
                        FreeImage.Unload(cachedDib);
                        FreeImage.Unload(thumbnailFib);
                        thumbnail.Dispose();
                        return;
                    }
                    else
                    {
                        thumbnail.Dispose();
                        dfThumbnailDB.DeleteFromDb("filename", e.Item.FileName);
                    }
                }

                // Raised before decoding so that the stored copy made below uses the new edge.
                if (this.maxThumbnailSize < maxsize)
                    this.maxThumbnailSize = maxsize + 128;

                FIBITMAP dib = new FIBITMAP();
                FREE_IMAGE_FORMAT imageFormat = FreeImage.GetFileType(e.Item.FileName, 0);

                FIBITMAP thumbnailFib2 = new FIBITMAP();
                FIBITMAP tcacheThumbnnailDib = new FIBITMAP();
                if (imageFormat == FREE_IMAGE_FORMAT.FIF_RAW)
                    dib = FreeImage.Load(imageFormat, e.Item.FileName, FREE_IMAGE_LOAD_FLAGS.RAW_PREVIEW);
                else if (imageFormat == FREE_IMAGE_FORMAT.FIF_JPEG)
                    dib = FreeImageLoadJpegWithScale(e.Item.FileName, maxsize, isAutoRotateByExif: isAutoRotateExif);
                else
                    dib = FreeImage.LoadEx(e.Item.FileName);

                bool needDbSave;

                if (!dib.IsNull)
                {
                    // Pixel count comes from the item's reported dimensions rather than from the
                    // decoded image, which may be reduced.
                    pixelCount = e.Item.Dimensions.Width * e.Item.Dimensions.Height;
                    // JPEG results are cached only at 8,000,000 pixels or more, so 4000x2000 is
                    // saved and 3000x2000 is not; other formats are cached only when the file
                    // exceeds 5 MiB. Anything not cached is decoded again on each request.
                    needDbSave = imageFormat == FREE_IMAGE_FORMAT.FIF_JPEG ? pixelCount >= 8000000 : needslowdown;
                    thumbnailFib2 = FreeImage.MakeThumbnail(dib, maxsize);
                    tcacheThumbnnailDib = FreeImage.MakeThumbnail(dib, maxThumbnailSize);
                    FreeImage.Unload(dib);
                    e.Image = FreeImage.GetBitmap(thumbnailFib2);
                    FreeImage.Unload(thumbnailFib2);
                    e.Error = false;
                    if (needDbSave)
                    {
                        Bitmap thumbBmp = FreeImage.GetBitmap(tcacheThumbnnailDib);
                        string guid = e.Item.Guid.ToString();
                        int cacheSize = maxThumbnailSize;
                        // Unlike CacheThumbnail, the entry is keyed by the item's own Guid. The
                        // lambda reads e.Item.FileName when the task runs, not at this point.
                        Task.Factory.StartNew(() => dfThumbnailDB.SaveThumbnailToDB(guid, e.Item.FileName, thumbBmp, cacheSize, cacheSize));
                    }
                    FreeImage.Unload(tcacheThumbnnailDib);
                }
            }
            catch (Exception ex)
            {
                ApplicationObject.TraceMessage(ex.Message);
                // An exception after the semaphore is taken marks the result as failed, whatever
                // e.Image holds.
                e.Error = true;
            }
            finally
            {
                if (needslowdown)
                    trafficLight.Release();
            }
        }

        /// <summary>
        /// Copies or builds a thumbnail for one record into the given store on the calling thread,
        /// with a fixed 512x512 request and a temporary item built from the file name alone. A
        /// thumbnail found in the main cache is copied; otherwise the file is decoded and the
        /// cache-size copy is saved and then disposed.
        /// </summary>
        public void SaveThumbnailToDB(TFileRecord rec, DFThumbnailDB db)
        {
            var item = new ImageListViewItem();
            item.FileName = rec.name;
            var e = new GetUnknownThumbnailEventArgs(item, new Size(512, 512));

            Image thumbnail = null;
            long filesize = e.Item.FileSize;
            bool needslowdown = filesize > 5242880;
            int pixelCount = 0;
            string guid = e.Item.Guid.ToString();
            if (needslowdown)
                trafficLight.WaitOne();
            try
            {
                int maxsize = Math.Max(e.ThumbSize.Width, e.ThumbSize.Height);
                thumbnail = dfThumbnailDB.GetThumbnailFromDb("filename", e.Item.FileName);
                if (thumbnail != null)
                {
                    // maxThumbnailSize starts at 512 and only grows, and the request here is 512,
                    // so any thumbnail found in the main cache is copied, labelled with
                    // maxThumbnailSize whatever its own size.
                    if (this.maxThumbnailSize >= maxsize)
                    {
                        db.SaveThumbnailToDB(guid, e.Item.FileName, thumbnail, maxThumbnailSize, maxThumbnailSize);
                        thumbnail.Dispose();
                        return;
                    }
                }
                if (this.maxThumbnailSize < maxsize)
                    this.maxThumbnailSize = maxsize + 128;

                FIBITMAP dib = new FIBITMAP();
                FREE_IMAGE_FORMAT imageFormat = FreeImage.GetFileType(e.Item.FileName, 0);

                FIBITMAP thumbnailFib2 = new FIBITMAP();
                FIBITMAP tcacheThumbnnailDib = new FIBITMAP();
                if (imageFormat == FREE_IMAGE_FORMAT.FIF_RAW)
                    dib = FreeImage.Load(imageFormat, e.Item.FileName, FREE_IMAGE_LOAD_FLAGS.RAW_PREVIEW);
                else if (imageFormat == FREE_IMAGE_FORMAT.FIF_JPEG)
                    dib = FreeImageLoadJpegWithScale(e.Item.FileName, maxsize, isAutoRotateByExif: isAutoRotateExif);
                else
                    dib = FreeImage.LoadEx(e.Item.FileName);

                if (!dib.IsNull)
                {
                    pixelCount = e.Item.Dimensions.Width * e.Item.Dimensions.Height;
                    thumbnailFib2 = FreeImage.MakeThumbnail(dib, maxsize);
                    tcacheThumbnnailDib = FreeImage.MakeThumbnail(dib, maxThumbnailSize);
                    FreeImage.Unload(dib);
                    e.Image = FreeImage.GetBitmap(thumbnailFib2);
                    FreeImage.Unload(thumbnailFib2);
                    e.Error = false;
                    Bitmap thumbBmp = FreeImage.GetBitmap(tcacheThumbnnailDib);
                    // Saved synchronously, unlike the other two paths, so the bitmap can be
                    // disposed straight afterwards.
                    db.SaveThumbnailToDB(guid, e.Item.FileName, thumbBmp, maxThumbnailSize, maxThumbnailSize);
                    thumbBmp.Dispose();
                    e.Image.Dispose();
                    FreeImage.Unload(tcacheThumbnnailDib);
                }
            }
            catch (Exception ex)
            {
                ApplicationObject.TraceMessage(ex.Message);
                e.Error = true;
            }
            finally
            {
                if (needslowdown)
                    trafficLight.Release();
            }
        }

        /// <summary>
        /// Only marks the adaptor; the semaphore and stores are left for the caller to release.
        /// </summary>
        public override void Dispose()
        {
            disposed = true;
        }

        /// <summary>
        /// The key is the ImageListViewItem itself, and its FileName is returned as the source.
        /// </summary>
        public override string GetSourceImage(object key)
        {
            if (disposed)
                return null;

            string fileName = ((ImageListViewItem)key).FileName;
            return fileName;
        }

        /// <summary>
        /// Ignores the embedded-thumbnail, EXIF and WIC arguments; orientation follows
        /// SetExifRotate instead, through the same handler used for the list view event.
        /// </summary>
        public override Image GetThumbnail(object key, Size size, UseEmbeddedThumbnails useEmbeddedThumbnails, bool useExifOrientation, bool useWIC)
        {
            if (disposed)
                return null;

            ImageListViewItem item = (ImageListViewItem)key;
            GetUnknownThumbnailEventArgs e = new GetUnknownThumbnailEventArgs(item, size);
            imageListView_GetThumbnail(null, e);
            return e.Image;
        }

        /// <summary>
        /// Builds the detail columns from the TFileRecord in the item's Tag rather than reading the
        /// file; the path column holds the directory only, so C:\a\b.jpg gives C:\a.
        /// </summary>
        public override DetailTuple[] GetDetails(object key, bool useWIC)
        {
            if (disposed)
                return null;

            ImageListViewItem item = (ImageListViewItem)key;
            var rec = (item.Tag as TFileRecord);

            string fileName = rec.name;

            List<DetailTuple> tuples = new List<DetailTuple>();
            tuples.Add(new DetailTuple(ColumnType.FilePath, String.Empty, Path.GetDirectoryName(rec.name)));
            tuples.Add(new DetailTuple(ColumnType.FileSize, String.Empty, rec.size));
            tuples.Add(new DetailTuple(ColumnType.Dimensions, String.Empty, rec.imageSize));
            tuples.Add(new DetailTuple(ColumnType.DateCreated, String.Empty, rec.cdate));
            tuples.Add(new DetailTuple(ColumnType.DateModified, String.Empty, rec.mdate));                
            // The DragLabel column carries the record's gid value.
            tuples.Add(new DetailTuple(ColumnType.DragLabel, String.Empty, rec.gid));

            return tuples.ToArray();
        }
    }
}
