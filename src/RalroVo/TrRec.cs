/*
 * Keeps a deleted-file counter saved as JSON in a folder under local application data. The
 * constructor reads that folder's location from datasc.dat in the given folder, or makes up a GUID
 * name if the file is absent. If the folder does not exist, it creates it and writes its full path
 * into datasc.dat. LoadFromFile copies only DeletedCount from the parsed JSON.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace RalroVo
{
    public class TrRec
    {
        /// <summary>
        /// FnTr and TrLimit are excluded from the JSON, so a saved file carries just DeletedCount.
        /// </summary>
        [JsonIgnore]
        public string FnTr;
        public int DeletedCount;

        public void Clone(TrRec rec)
        {
            DeletedCount = rec.DeletedCount;
        }

        [JsonIgnore]
        public int TrLimit = 30;

        public TrRec(string folder)
        {
            DeletedCount = 0;
            if (folder != null)
            {
                string fnTrConfig = Path.Combine(folder, "datasc.dat");
                string fileName;
                if (File.Exists(fnTrConfig))
                {
                    fileName = File.ReadAllText(fnTrConfig);
                }
                else
                {
                    fileName = Guid.NewGuid().ToString();
                }
                // Path.Combine returns the second argument when it is rooted, so a full path read
                // back from datasc.dat is used as is.
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                    File.WriteAllText(fnTrConfig, dir);
                }
                FnTr = Path.Combine(dir, "tr.dat");
            }
        }

        public void LoadFromFile(string fn)
        {
            if (File.Exists(FnTr))
            {
                Clone(JsonConvert.DeserializeObject<TrRec>(File.ReadAllText(fn)));
            }
        }

        public void SaveToFile(string fn)
        {
            File.WriteAllText(fn, JsonConvert.SerializeObject(this));
        }
    }
}
