/*
 * Checks the 64-bit perceptual image hash against pictures drawn by the shared test helper. Two
 * pictures show one scene at different sizes and formats, and a third shows another scene. The
 * test then compares their hashes with HashDistance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using FentaVex.ImageHash;
using Xunit;

namespace RalroVo.Tests
{
    public class ImageHashTests
    {
        [Fact]
        public void ResizedJpegHashesNearItsSourceAndFarFromAnotherPicture()
        {
            string dir = TestImages.NewFolder();
            string png = TestImages.Draw(Path.Combine(dir, "a.png"), 400, 300, 1, ImageFormat.Png);
            string jpg = TestImages.Draw(Path.Combine(dir, "a_small.jpg"), 200, 150, 1, ImageFormat.Jpeg);
            string bmp = TestImages.Draw(Path.Combine(dir, "b.bmp"), 400, 300, 2, ImageFormat.Bmp);

            // Called once before the first GetImageHash, because the hashes below depend on it.
            ImageHashCalculator.CalculateDCT();
            ulong hashPng = ImageHashCalculator.GetImageHash(png);
            ulong hashJpg = ImageHashCalculator.GetImageHash(jpg);
            ulong hashBmp = ImageHashCalculator.GetImageHash(bmp);

            Assert.NotEqual(0UL, hashPng);
            Assert.NotEqual(0UL, hashJpg);
            Assert.NotEqual(0UL, hashBmp);
            // Hashing the same file twice must give the same value.
            Assert.Equal(hashJpg, ImageHashCalculator.GetImageHash(jpg));
            // The same scene at half size and saved as JPEG stays within a distance of 6. The
            // other scene is more than 16 away from both versions.
            Assert.True(ImageHashCalculator.HashDistance(hashPng, hashJpg) <= 6);
            Assert.True(ImageHashCalculator.HashDistance(hashPng, hashBmp) > 16);
            Assert.True(ImageHashCalculator.HashDistance(hashJpg, hashBmp) > 16);
        }
    }
}
