/*
 * Computes 64-bit perceptual hashes of image files with FreeImage and compares them by counting
 * differing bits. GetImageHash(string) detects the file type and passes it to GetNonRawHash. That
 * method decodes a small greyscale image (a RAW file's embedded preview, a scaled-down JPEG
 * decode, or a full load for other formats), shrinks it to a thumbnail at most 48 pixels on its
 * longer side, runs MedianFilter on it, box-rescales it to 32x32 and hands the bytes to
 * GetImageHash(IntPtr). That method takes a 2D DCT using the static basis matrices and sets one
 * bit for each low-frequency coefficient above their median, so CalculateDCT must fill those
 * shared matrices before any hashing. GetImageMetadata separately reads only an image's width and
 * height, from the header alone when the format allows it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;

using NLog;
using FreeImageAPI;

namespace FentaVex.ImageHash
{
	internal class ImageHashCalculator
	{
		/// <summary>
		/// Native library name used by the DllImport below; the FreeImage binary has to be loadable
		/// under this name.
		/// </summary>
		const string FreeImageLibrary = "FreeImage";
		
		// FreeImage flag to load only the header, without pixel data.
		const FREE_IMAGE_LOAD_FLAGS LoadNoPixels = (FREE_IMAGE_LOAD_FLAGS)0x8000;
		
		/// <summary>
		/// Checks whether the plugin of the given format can load a file without its pixel data.
		/// </summary>
		/// <param name="fif"></param>
		[DllImport(FreeImageLibrary, EntryPoint = "FreeImage_FIFSupportsNoPixels")]
		public static extern bool FreeImage_FIFSupportsNoPixels(FREE_IMAGE_FORMAT fif);

		/// <summary>
		/// Hi Speed Median Filter (8-Bit)
		/// </summary>
		/// <param name="sourceBitmap">Source  bitmap to process</param>
		/// <param name="width">bitmap width</param>
		/// <param name="height">bitmap height</param>
		/// <param name="matrixSize">Matrix Size</param>
		/// <param name="bias">Bias</param>
		/// <param name="grayscale">Grayscale</param>
		public unsafe static void MedianFilter(IntPtr sourceBitmap, int width, int height, int matrixSize, int bias = 0, bool grayscale = false)
		{
			// Treats the data as width*height bytes, one per pixel, with rows packed back to back.
			// Every window is read from the source pointer while results go into a separate copy,
			// so medians already written never feed later windows. Pixels within filterOffset of
			// an edge keep their original values. Example with odd matrixSize 3: filterOffset is 1
			// and filterIndex is 4, so the middle of the 9 sorted neighbours becomes the new
			// value.
			byte* sourcePtr = (byte*)sourceBitmap.ToPointer();
			int filterOffset = (matrixSize - 1) / 2;
			int calcOffset = 0;
			int byteOffset = 0;
			int filterIndex = (matrixSize * matrixSize - 1) / 2;
	
			byte[] pixelBuffer = new byte[width*height];
				
			List<byte> neighbourPixels = new List<byte>();
	
			// Copy given data to buffer array.
			for(int i=0;i<width*height;i++)
			{
				pixelBuffer[i] =  sourcePtr[i];
			}
			for (int matrixY = filterOffset ; matrixY < height - filterOffset ; matrixY++)
			{
				for (int matrixX = filterOffset ; matrixX < width - filterOffset ; matrixX++)
				{
					byteOffset = matrixY * width + matrixX;
					neighbourPixels.Clear();
	
					//Fill the neighbour list here
					for (int filterY = -filterOffset ; filterY <= filterOffset ; filterY++)
					{
						for (int filterX = -filterOffset ; filterX <= filterOffset ; filterX++)
						{
							calcOffset = byteOffset + (filterX + (filterY * width));
	
							neighbourPixels.Add(sourcePtr[calcOffset]);
						}
					}
	
					// Sort this pixel list.
					neighbourPixels.Sort();
	
					// Assign the middle pixel to final value
					pixelBuffer[byteOffset] =  neighbourPixels[filterIndex] ;
				}
			}
	
			// Copy pixel array to unsafe bitmap.
			for(int index=0;index<width*height;index++)
			{
				sourcePtr[index] = pixelBuffer[index];
			}
		}
		
		/// <summary>
		/// Hi Speed Median Filter (8-Bit)
		/// </summary>
		/// <param name="sourceBitmap">Source  bitmap to process</param>
		/// <param name="width">bitmap width</param>
		/// <param name="height">bitmap height</param>
		/// <param name="pitch">bitmap pitch</param>
		/// <param name="matrixSize">Matrix Size</param>
		/// <param name="bias">Bias</param>
		/// <param name="grayscale">Grayscale</param>
		public unsafe static void MedianFilter2(IntPtr sourceBitmap, int width, int height, int pitch, int matrixSize, int bias = 0, bool grayscale = false)
		{
			// Same algorithm as MedianFilter, but rows lie pitch bytes apart and vertical steps
			// use pitch. Only the first width bytes of each row are filtered; any row padding is
			// copied through unchanged.
			byte* sourcePtr = (byte*)sourceBitmap.ToPointer();
			int filterOffset = (matrixSize - 1) / 2;
			int calcOffset = 0;
			int byteOffset = 0;
			int filterIndex = (matrixSize * matrixSize - 1) / 2;
	
			byte[] pixelBuffer = new byte[pitch*height];
				
			List<byte> neighbourPixels = new List<byte>();
	
			// Copy given data to buffer array.
			for(int i=0;i<pitch*height;i++)
			{
				pixelBuffer[i] =  sourcePtr[i];
			}
			for (int matrixY = filterOffset ; matrixY < height - filterOffset ; matrixY++)
			{
				for (int matrixX = filterOffset ; matrixX < width - filterOffset ; matrixX++)
				{
					byteOffset = matrixY * pitch + matrixX;
					neighbourPixels.Clear();
	
					//Fill the neighbour list here
					for (int filterY = -filterOffset ; filterY <= filterOffset ; filterY++)
					{
						for (int filterX = -filterOffset ; filterX <= filterOffset ; filterX++)
						{
							calcOffset = byteOffset + (filterX + (filterY * pitch));
	
							neighbourPixels.Add(sourcePtr[calcOffset]);
						}
					}
	
					// Sort this pixel list.
					neighbourPixels.Sort();
	
					// Assign the middle pixel to final value
					pixelBuffer[byteOffset] =  neighbourPixels[filterIndex] ;
				}
			}
	
			// Copy pixel array to unsafe bitmap.
			for(int index=0;index<pitch*height;index++)
			{
				sourcePtr[index] = pixelBuffer[index];
			}
		}

		/// <summary>
		/// DCT-II basis for 32 samples, indexed [sample, frequency], with its transpose alongside.
		/// CalculateDCT writes both, and every GetImageHash call reads them.
		/// </summary>
		private static float[,] ptr_matrix  = new Single[32,32];
		private static float[,] ptr_matrix_t  = new Single[32,32];
		public static void CalculateDCT()
		{
			int i, j;
			float N = 32.0f;
			
			// Column 0 of the basis is the constant 1/sqrt(32), about 0.177.
			float pseudo_invsqrt2 = 1.0f / (float) Math.Sqrt(N);
			
			for (i = 0; i < 32; i++) {
				for (j = 0; j < 32; j++) {
					ptr_matrix[i, j] = pseudo_invsqrt2;
				}
			}
			
			float pseudo_sqrt2N = (float) Math.Sqrt(2.0f / N);
			
			for (i = 0; i < 32; i++) {
				for (j = 1; j < 32; j++) {
					// The other columns are sqrt(2/32) = 0.25 times cos(pi*j*(2i+1)/64), with i as
					// the sample index and j as the frequency.
					ptr_matrix[i, j] = pseudo_sqrt2N * (float) Math.Cos(Math.PI / (2.0 * N) * j * (2 * i + 1));
				}
			}
			
			for (i = 0; i < 32; i++) {
				for (j = 0; j < 32; j++) {
					ptr_matrix_t[j, i] = ptr_matrix[i, j];
				}
			}
		}
		
		public unsafe static UInt64 GetImageHash(IntPtr bits)
		{
			// Expects 1024 bytes: 32 rows of 32 single-byte pixels addressed as sptr[32*row+col].
			// This matches a 32x32 8-bit FreeImage bitmap, whose 4-byte-aligned pitch is exactly
			// 32. If CalculateDCT has not run, the matrices are zero, every coefficient is 0, none
			// exceeds the median, and the result is 0.
			byte* sptr = (byte*)bits.ToPointer();
			int x, y, v;
			
			// e1 and e2 together form M^T*P*M, the 2D DCT of pixel block P. e1[x,y] holds
			// (M^T*P)[y][x], and e2[x,y] holds the coefficient at row y, column x of the product.
			float[,] e1 = new float[32,32];
			for (x = 0; x < 32; x++) {
				for (y = 0; y < 32; y++) {
					e1[x, y] = 0;
					for (v = 0; v < 32; v++) {
						float yy = sptr[32*v+x];
						e1[x, y] +=  ptr_matrix[v, y] * yy;
					}
				}
			}
			
			float[,] e2 = new float[32,32];
			for (x = 0; x < 32; x++) {
				for (y = 0; y < 32; y++) {
					e2[x, y] = 0;
					for (v = 0; v < 32; v++) {
						e2[x, y] +=  e1[v, y] * ptr_matrix_t[x, v];
					}
				}
			}
			
			// Collects the 8x8 block of coefficients at frequencies 1 to 8 in both directions.
			// This leaves out the zero-frequency row and column, including the DC term, which only
			// scales with mean brightness.
			float[] coefficients=new float[64];
			int k = 0;
			
			for (x = 1; x < 9; ++x) {
				for (y = 1; y < 9; ++y) {
					coefficients[k] = e2[y,x];
					k+=1;
				}
			}
			
			// The unsorted copy fixes which coefficient maps to which bit; the sort below exists
			// only to find the median.
			float[] unsortedCoefficients = new float[64];
			for (x = 0; x < 64; ++x) {
				unsortedCoefficients[x] = coefficients[x];
			}
			
			for (x = 0; x < 64 - 1; ++x) {
				for (y = x + 1; y < 64; ++y) {
					if (coefficients[x] > coefficients[y]) {
						float swap = coefficients[y];
						coefficients[y] = coefficients[x];
						coefficients[x] = swap;
					}
				}
			}
			
			// With 64 values, the median is the mean of the two middle sorted entries at indices
			// 31 and 32.
			float median = (coefficients[31] + coefficients[32]) / 2f;
			
			// Bit k is set when coefficient k is strictly above the median, so a value equal to it
			// gives 0. Coefficient 0 lands in the lowest bit.
			UInt64 v1 = 1;
            UInt64 result = 0;
            for (x = 0; x < 64; x++) {
                float dctValue = unsortedCoefficients[x];
                if (dctValue > median)
                    result |= v1;
                v1 <<= 1;
            }
			
			return result;
		}

		public static int HashDistance(UInt64 hash1, UInt64 hash2)
        {
            // Hamming distance from 0 to 64: XOR marks the differing bits, the masks sum them in
            // 2-, 4- and 8-bit fields, and the multiply adds all byte counts into the top byte.
            // Example: 0xB ^ 0x1 = 0xA, which has two set bits, so the result is 2.
            UInt64 x = hash1 ^ hash2;//find the difference
            x -= (x >> 1) & 0x5555555555555555UL;
            x = (x & 0x3333333333333333UL) + ((x >> 2) & 0x3333333333333333UL);
            x = (x + (x >> 4)) & 0x0f0f0f0f0f0f0f0fUL;
            return (int)((x * 0x0101010101010101UL) >> 56);
        }
		
		public static object lockObject = new object();

		private static Logger logger = LogManager.GetCurrentClassLogger();

		public static FIBITMAP FreeImageLoadJpegWithScale(string fn, int maxpixel, bool greyscale, bool isAutoRotateByExif=false)
		{
			FIBITMAP bitmap;
				FREE_IMAGE_FORMAT imgFormat = FREE_IMAGE_FORMAT.FIF_JPEG;
				// The upper 16 bits carry maxpixel, which FreeImage's JPEG loader takes as a
				// requested size for a scaled-down decode; 48 becomes 48<<16 = 0x300000. The
				// caller owns the returned bitmap, which can be null, and unloads it.
				int flags = (int)FREE_IMAGE_LOAD_FLAGS.JPEG_FAST | (maxpixel<<16);
				if(greyscale)
				{
					flags |= (int)FREE_IMAGE_LOAD_FLAGS.JPEG_GREYSCALE;
				}
				if(isAutoRotateByExif)
				{
					flags |= (int)FREE_IMAGE_LOAD_FLAGS.JPEG_EXIFROTATE;
				}
				bitmap = FreeImageAPI.FreeImage.Load(imgFormat, fn,
				                                     (FREE_IMAGE_LOAD_FLAGS)flags);
			return bitmap;
		}
		
		/// <summary>
		/// Allow Raw File Too
		/// </summary>
		public static UInt64 GetNonRawHash(string fn, FREE_IMAGE_FORMAT imgFormat, bool isAutoRotateByExif=false)
		{
			// A hash of 0 stands for no result: it is returned when a non-JPEG file fails to load,
			// and GetImageHash(string) also returns it when this method throws.
			FIBITMAP bitmap = FIBITMAP.Zero;
			FIBITMAP bitmap2 = FIBITMAP.Zero;

			UInt64 h=0;

			// Only the JPEG path honours isAutoRotateByExif and decodes straight to greyscale. RAW
			// files give their embedded preview, and other formats are fully decoded by LoadEx.
			if(imgFormat == FREE_IMAGE_FORMAT.FIF_RAW)
			{
				// OK Simple Solution: Get Thumbnail From The Raw
				bitmap = FreeImage.Load(imgFormat, fn, FREE_IMAGE_LOAD_FLAGS.RAW_PREVIEW);
			}else if(imgFormat == FREE_IMAGE_FORMAT.FIF_JPEG)
			{
				bitmap2 = FreeImageLoadJpegWithScale(
					fn,
					48,
					true,
					isAutoRotateByExif);
			}else
			{
				bitmap = FreeImage.LoadEx(fn);
			}
			
			if(imgFormat == FREE_IMAGE_FORMAT.FIF_JPEG)
			{
					// Each intermediate bitmap is unloaded right after the next one is derived
					// from it, so native memory is released step by step.
					bitmap = FreeImage.MakeThumbnail(bitmap2, 48, false);
					FreeImage.Unload(bitmap2);
					
					IntPtr thumbBits = FreeImage.GetBits(bitmap);
					MedianFilter(thumbBits, (int)FreeImage.GetWidth(bitmap), (int)FreeImage.GetHeight(bitmap) ,1 , 0, false);
					
					// Box filtering averages the thumbnail down to the exact 32x32 grid that
					// GetImageHash(IntPtr) reads.
					bitmap2 = FreeImage.Rescale(bitmap, 32, 32, FREE_IMAGE_FILTER.FILTER_BOX);
					FreeImage.Unload(bitmap);

					IntPtr scaledBits = FreeImage.GetBits(bitmap2);
					
				h = GetImageHash(scaledBits);
				FreeImage.Unload(bitmap2);
			} else if(!bitmap.IsNull)
			{
					bitmap2 = FreeImage.MakeThumbnail(bitmap, 48, false);
					FreeImage.Unload(bitmap);
					// This image was not decoded as greyscale, so it is converted to one byte per
					// pixel here. Converting after the thumbnail step means at most 48x48 pixels
					// are processed.
					bitmap = FreeImage.ConvertToGreyscale(bitmap2);
					FreeImage.Unload(bitmap2);
					IntPtr thumbBits = FreeImage.GetBits(bitmap);
					MedianFilter(thumbBits, (int)FreeImage.GetWidth(bitmap), (int)FreeImage.GetHeight(bitmap) ,1 , 0, false);
					
					bitmap2 = FreeImage.Rescale(bitmap, 32, 32, FREE_IMAGE_FILTER.FILTER_BOX);
					FreeImage.Unload(bitmap);

					IntPtr scaledBits = FreeImage.GetBits(bitmap2);
				h = GetImageHash(scaledBits);
				FreeImage.Unload(bitmap2);
			}
			
			return h;
		}

		public static ulong GetImageHash(string fn, bool isAutoRotateByExif = false)
		{
			ulong hash = 0;
			
			// GetFileType runs outside the try, so its exceptions reach the caller. Any exception
			// from decoding or hashing is swallowed and yields 0.
			FREE_IMAGE_FORMAT format = FreeImageAPI.FreeImage.GetFileType(fn, 0);

			try
			{
				hash = GetNonRawHash(fn, format, isAutoRotateByExif);
			}catch(Exception)
			{
			}
			
			return hash;
		}
		
		public static Dictionary<string, object> GetImageMetadata(string filename)
		{
			Dictionary<string, object> dictResult = new Dictionary<string, object>();
			
			try
			{
				FREE_IMAGE_FORMAT format = FreeImageAPI.FreeImage.GetFileType(filename, 0);
				// Formats whose plugin can load only the header give the size without decoding
				// pixels; all others fall back to a full LoadEx decode.
				if (FreeImage_FIFSupportsNoPixels(format))
				{
					FIBITMAP dib = FreeImageAPI.FreeImage.Load(format, filename, LoadNoPixels);
					if (!dib.IsNull)
					{
						int width = (int)FreeImageAPI.FreeImage.GetWidth(dib);
						int height = (int)FreeImageAPI.FreeImage.GetHeight(dib);
						
						// Size is the only entry this method adds, and a null bitmap leaves the
						// dictionary empty.
						dictResult.Add("size", new Size(width, height));

						FreeImageAPI.FreeImage.Unload(dib);
					}
				}
				else
				{
					// slow speed
					FIBITMAP  dib = FreeImageAPI.FreeImage.LoadEx(filename);
					
					int width = (int)FreeImageAPI.FreeImage.GetWidth(dib);
					int height = (int)FreeImageAPI.FreeImage.GetHeight(dib);
					if (!dib.IsNull)
						dictResult.Add("size", new Size(width, height));

					FreeImageAPI.FreeImage.Unload(dib);
				}
			}catch(Exception ex)
			{
				// Failures are logged at Info level and not rethrown, so callers get the
				// dictionary as filled so far.
				logger.Info("Get image metadata error", ex);
			}
			
			return dictResult;
		}
	}
}
