using System;
using System.IO;
using System.IO.Compression;

namespace AZip
{
    /// <summary>
    /// Provides helper methods for compressing data in memory
    /// Uses the GZipStream object
    /// </summary>
    public static class Ziper
    {
	    /// <summary>
        /// Compresses a byte array
        /// </summary>
        /// <param name="input">An array of bytes to compress</param>
        /// <returns>Returns a GZIP compressed array of bytes</returns>
        public static byte[] Zip(byte[] input)
        {
            // A null input throws here on Length before any stream is created.
            return Zip(input, 0, input.Length);
        }

        /// <summary>
        /// Compresses a byte array
        /// </summary>
        /// <param name="input">An array of bytes to compress</param>
        /// <param name="inputStartIndex">Where in the byte array to begin compressing</param>
        /// <param name="length">How many bytes to compress</param>
        /// <returns>Returns a GZIP compressed array of bytes</returns>
        public static byte[] Zip(byte[] input, int inputStartIndex, int length)
        {
            byte[] copyByteArray;
            using (MemoryStream memoryStreamOutput = new MemoryStream())
            {

                //create a gzip stream
                GZipStream memoryStreamGZip = new GZipStream(memoryStreamOutput, CompressionMode.Compress, true);
                memoryStreamGZip.Write(input, inputStartIndex, length);
                // Closing the gzip stream writes its final block and trailer, so the output is
                // complete only after this. leaveOpen=true keeps memoryStreamOutput usable
                // afterwards.
                memoryStreamGZip.Close();

                memoryStreamGZip.Dispose();

                //load byte array with what we have 
                //and return compressed that copy
                copyByteArray = new byte[memoryStreamOutput.Length];
                // Writing leaves the position at the end, so rewind before copying out.
                memoryStreamOutput.Seek(0, SeekOrigin.Begin);
                // A MemoryStream returns all requested bytes in one Read, so a single call fills
                // the array.
                memoryStreamOutput.Read(copyByteArray, 0, copyByteArray.Length);
                memoryStreamOutput.Close();
            }
            return copyByteArray;
        }

        /// <summary>
        /// Decompress a byte array
        /// </summary>
        /// <param name="input">An array of bytes to decompress</param>
        /// <returns>Returns a GZIP decompressed array of bytes</returns>
        public static byte[] UnZip(byte[] input)
        {
            // A null input throws here on Length.
            return UnZip(input, 0, input.Length);
        }

        /// <summary>
        /// Decompress a byte array
        /// </summary>
        /// <param name="input">An array of bytes to decompress</param>
        /// <param name="inputStartIndex">Where in the byte array to begin decompressing</param>
        /// <param name="length">How many bytes to decompress</param>
        /// <returns>Returns a GZIP decompressed array of bytes</returns>
        public static byte[] UnZip(byte[] input, int inputStartIndex, int length)
        {
            byte[] copyByteArray;
            // This stream wraps the given slice of input. A start index or length outside the
            // array throws before any decompression.
            using (MemoryStream memoryStreamInput = new MemoryStream(input, inputStartIndex, length))
            {

                //create gzip stream
                using (GZipStream memoryStreamGZip = new GZipStream(memoryStreamInput, CompressionMode.Decompress, true))
                {
                    // CopyTo reads to the end of the gzip data. Input that is not valid gzip
                    // throws InvalidDataException.
                    using (MemoryStream memoryStreamOutput = new MemoryStream())
                    {

                        //read that uncompressed set into another memory stream 
                        memoryStreamGZip.CopyTo(memoryStreamOutput);
                        memoryStreamGZip.Close();
                        memoryStreamGZip.Dispose();

                        //load that copy byte array with the uncompressed array
                        copyByteArray = new byte[memoryStreamOutput.Length];
                        // CopyTo leaves the position at the end, so rewind before Read.
                        memoryStreamOutput.Seek(0, SeekOrigin.Begin);
                        memoryStreamOutput.Read(copyByteArray, 0, copyByteArray.Length);
                        memoryStreamInput.Close();
                        memoryStreamInput.Dispose();
                        memoryStreamOutput.Close();
                        memoryStreamOutput.Dispose();
                    }
                }
            }
            return copyByteArray;
        }
    }
}
