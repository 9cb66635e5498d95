/*
 * Unpacks an archive into a folder, reporting progress to the form in 20 percent steps, and finds
 * the field whose column link contains a key. The extractor lives in a static field only during
 * one UnCompress call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SevenZip;
using Newtonsoft.Json;

namespace CubeViewer
{
    public class CompressUtil
    {
        static SevenZipExtractor extractor = null;
        /// <summary>
        /// Returns only the first entry's name. An archive with no entries fails at that lookup,
        /// and the finally block still disposes the extractor.
        /// </summary>
        public static string UnCompress(string oldFileName, string target)
        {
            extractor = new SevenZipExtractor(oldFileName);
            try
            {
                string compressName = extractor.ArchiveFileNames[0];
                //注册进度处理事件
                extractor.Extracting += new EventHandler<ProgressEventArgs>(extractor_Extracting);
                extractor.ExtractArchive(target);
                return compressName;
            }
            finally
            {
                // The extractor is released and the field cleared when extraction throws too.
                extractor.Dispose();
                extractor = null;
            }
        }

        static void extractor_Extracting(object sender, ProgressEventArgs e)
        {
            // Only multiples of 20 reach the form: 40 percent gives step 2, and 100 gives 5.
            int per = ((PercentDoneEventArgs)e).PercentDone % 20;
            if (per == 0)
            {
                per = ((PercentDoneEventArgs)e).PercentDone / 20;
                DynamiCubeForm.setProess(per);
            }
        }

        public static string getColumnLinkValue(IList<FieldInfo> fieldInfos,string key)
        {
            if (fieldInfos == null) return string.Empty;
            if (fieldInfos.Count == 0) return string.Empty;
            // This is a substring match, so the first field whose link contains the key wins even
            // if later fields also match.
            var fieldInfo = fieldInfos.Where(a => !string.IsNullOrEmpty(a.ColumnLink) && (a.ColumnLink).Contains(key)).FirstOrDefault();
            if (fieldInfo == null) return string.Empty;
            return fieldInfo.FieldName;
        }

    }
}
