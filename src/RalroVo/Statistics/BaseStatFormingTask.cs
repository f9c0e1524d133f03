/*
 * Builds a statistics tree of StatTreeNode objects from every record of a TDuplicateGroups,
 * grouped either by folder or by image format. ClusterStats drives each run: CreateClusterGroup
 * makes the root, each record goes to CategorizeRec (or to CategorizeRecFullPath when isFullPath
 * is set), and FinishClusterStat then writes counts and sizes into the labels. The subclasses put
 * each new node into propMapperDict under its lookup key and add counts to it. StatTreeNode's
 * setters pass every change up to the parents, so a node must be attached before its counts are
 * set. CreateClusterGroup replaces rootNode but not propMapperDict, so each task instance builds
 * one tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using FentaVex.Extensions;

namespace RalroVo.Statistics
{
    public class BaseStatFormingTask
    {
        /// <summary>
        /// Source of records; ClusterStats reads it through GetAllRecords.
        /// </summary>
        public TDuplicateGroups duplicateGroups;
        public Statistics.StatTreeNode rootNode;
        public bool isFullPath;

        /// <summary>
        /// Maps a lookup key (lower-cased folder path ending in a separator, or lower-cased
        /// extension with its dot) to its node, so each key gets exactly one node.
        /// </summary>
        public Dictionary<string, StatTreeNode> propMapperDict = new Dictionary<string, StatTreeNode>();

        public BaseStatFormingTask(TDuplicateGroups duplicateGroups)
        {
            this.duplicateGroups = duplicateGroups;
            this.rootNode = null;
        }

        /// <summary>
        /// Subclasses replace this. The folder task also resets newFolderCount, and the format task
        /// adds its fixed category nodes.
        /// </summary>
        public virtual void CreateClusterGroup()
        {
            this.rootNode = new StatTreeNode("All images");
        }

        /// <summary>
        /// The base versions of both categorizers do nothing, so a record is counted only by a
        /// subclass override.
        /// </summary>
        public virtual void CategorizeRec(TFileRecord rec)
        {
            
        }

        public virtual void CategorizeRecFullPath(TFileRecord rec)
        {

        }

        public virtual void ClusterStats()
        {
            this.CreateClusterGroup();
            // Every record is passed on. How hidden or deleted records are handled is left to the
            // overrides, and they differ.
            foreach (TFileRecord rec in duplicateGroups.GetAllRecords())
            {
                if (this.isFullPath)
                { 
                   CategorizeRecFullPath(rec);
                }
                else 
                { 
                   this.CategorizeRec(rec);
                }
            }
            this.rootNode.Text = string.Format("{0} {1} ({2})", "All Formats", rootNode.ImageCount, ApplicationObject.FileSizeToString(rootNode.TotalFileSize));
            this.FinishClusterStat();
        }

        /// <summary>
        /// Relabels the root and every node in propMapperDict as "count (size) &gt; name", e.g. a
        /// folder node "photos" holding 3 images becomes "3 (size) &gt; photos". Nodes never put in
        /// the dictionary keep their text.
        /// </summary>
        public virtual void FinishClusterStat()
        {
            Trace.WriteLine("(propMapperDict)" + propMapperDict.Count);

            this.rootNode.Text = string.Format("{1} ({2}) > {0}", "All Folders", rootNode.ImageCount, ApplicationObject.FileSizeToString(rootNode.TotalFileSize));

            // add number to name
            foreach (StatTreeNode node in propMapperDict.Values)
            {
                node.Text = string.Format("{1} ({2}) > {0}", node.Text, node.ImageCount, ApplicationObject.FileSizeToString(node.TotalFileSize));
            }
        }
    }

    public class FolderStatFormingTask : BaseStatFormingTask
    {
        /// <summary>
        /// Raised once for each record whose folder had no node yet; CreateClusterGroup resets it.
        /// </summary>
        int newFolderCount = 0;
        public FolderStatFormingTask(TDuplicateGroups duplicateGroups)
            : base(duplicateGroups)
        {
        }

        public override void CreateClusterGroup()
        {
            rootNode = new StatTreeNode("All folders");
            // The root stands for every folder: its empty folder filters nothing out.
            rootNode.Tag = "";
            newFolderCount = 0;
        }

        StatTreeNode OtherNode = null;

        /// <summary>
        /// get parent node.
        /// </summary>
        /// <param name="folderPath">full folder path with separator</param>
        /// <returns></returns>
        public StatTreeNode GetParentNode(string folderPath)
        {
            // get parent of
            string parentFolder = Path.GetFullPath(Path.Combine(folderPath, ".."));
            // append a separator
            if (parentFolder.Length > 0 && parentFolder[parentFolder.Length - 1] != Path.DirectorySeparatorChar)
            {
                parentFolder = parentFolder + Path.DirectorySeparatorChar;
            }

            // For "c:\photos\2020\" the key looked up is "c:\photos\". A drive root resolves to
            // itself, and since it is only asked for while unmapped, it gets null.
            if (propMapperDict.ContainsKey(parentFolder))
            {
                return propMapperDict[parentFolder];
            }
            else
            {
                // Null makes CategorizeRec hang the new node directly under rootNode.
                return null;
            }
        }

        /// <summary>
        /// Hidden records are skipped. Folder keys are lower-cased, so paths that differ only in
        /// case share one node; its Tag is the folder as first found on disk.
        /// </summary>
        public override void CategorizeRec(TFileRecord rec)
        {
            // if this image is not visible, skip it.
            if (!rec.isVisible ) { return; }

            string folderName = Path.GetDirectoryName(rec.name);

            // append a separator to folderName if it does not end with one
            if (folderName.Length > 0 && folderName[folderName.Length - 1] != Path.DirectorySeparatorChar)
            {
               folderName = folderName + Path.DirectorySeparatorChar;
            }
            // The node's Tag keeps the folder as it is on disk; ToLower keeps every length.
            string diskFolderName = folderName;
            folderName = folderName.ToLower();

            string rootPath = Path.GetPathRoot(folderName);
            var node =(StatTreeNode) null;
            // A new folder gets a node for itself and for each ancestor that has none. Example:
            // "C:\Photos\2020\a.jpg" with an empty dictionary gives folderName "c:\photos\2020\"
            // and rootPath "c:\". The walk queues "c:\photos\2020\" and then "c:\photos\" and
            // stops at "c:\", so folderNames becomes "c:\", "c:\photos\", "c:\photos\2020\", each
            // created under the one before and the first under rootNode.
            if (!propMapperDict.ContainsKey(folderName))
            {
                var folderNames = new List<string>();

                //// create all folder when they are missing.
                StatTreeNode firstFoundNode = null; // the first found folder (node)
                var parentNode = (StatTreeNode)null;

                // Starts from the parent, because Path.GetDirectoryName on a path ending in a
                // separator returns that same folder without the slash. A drive root has none, so
                // it starts and stops at the root.
                var findPath =  Path.GetDirectoryName(folderName) ?? rootPath;

                //// find the only existed folder
                while (findPath != rootPath)
                {
                   // append a separator to path
                   if (findPath.Length > 0 && findPath[findPath.Length - 1] != Path.DirectorySeparatorChar) { findPath = findPath + Path.DirectorySeparatorChar; }

                   // The walk stops at the nearest mapped ancestor. Folders below it are queued at
                   // the front, so the list runs from outermost to innermost.
                   if (propMapperDict.ContainsKey(findPath))
                   {
                       firstFoundNode = propMapperDict[findPath];
                       break;
                   }
                   else
                   {
                      folderNames.Insert(0, findPath);
                      findPath = Path.GetFullPath(Path.Combine(findPath, ".."));
                   }
                }

                // The stopping path, drive root or mapped ancestor, is queued too; if it is
                // already mapped, the loop below just steps over it.
                folderNames.Insert(0, findPath);

                if (propMapperDict.ContainsKey(findPath))
                {
                    firstFoundNode = propMapperDict[findPath];
                }

                // Each missing folder finds its parent through GetParentNode, which works because
                // the entry before it in the list has just been mapped.
                for (int i = 0; i < folderNames.Count; i++)
                {
                    var folderPath = folderNames[i];
                    if (!propMapperDict.ContainsKey(folderPath))
                    {
                        parentNode = this.GetParentNode(folderPath);
                        if (parentNode == null)
                        {
                            // only the root node can have parent null.
                            parentNode = rootNode;
                        }

                        // The name comes from the lower-cased key, so labels are lower case, e.g.
                        // "photos". A drive root keeps its whole "c:\" form as its name.
                        node = new StatTreeNode(new DirectoryInfo(folderPath).Name);

                        // Attached before any count is set, so the count's propagation reaches all
                        // parents.
                        parentNode.Nodes.Add(node);
                        propMapperDict.Add(folderPath, node);

                        // Takes the prefix of the on-disk path with the same length as the key,
                        // e.g. key "c:\photos\" gives Tag "C:\Photos\".
                        node.Tag = diskFolderName.Substring(0, folderPath.Length);

                        // Only the record's own folder is counted directly; its ancestors and
                        // rootNode receive the count through StatTreeNode's setters.
                        if (i == folderNames.Count - 1)
                        {
                            // last one. add info.
                            node.ImageCount += 1;
                            node.TotalFileSize += rec.size;
                        }
                    }
                    else
                    {
                        var foundNode = propMapperDict[folderPath];
                        parentNode = foundNode;
                    }
                }

                newFolderCount++;
            }
            else
            {
                // Known folder: raising its count also raises every ancestor and rootNode.
                node = propMapperDict[folderName];
                node.ImageCount += 1;
                node.TotalFileSize += rec.size;
            }
        }

        /// <summary>
        /// Flat variant with one node per folder, directly under rootNode, labelled and tagged with
        /// the Folderize result. The lower-cased key merges folders that differ only in case, and
        /// the first spelling seen becomes the label.
        /// </summary>
        public override void CategorizeRecFullPath(TFileRecord rec)
        {
            // if this image is not visible, skip it.
            if (!rec.isVisible) { return; }

            var foldername = ApplicationObject.Folderize(Path.GetDirectoryName(rec.name));
            string foldername_lower = foldername.ToLower();
            var node = (StatTreeNode)null;

            if (!propMapperDict.ContainsKey(foldername_lower))
            {
                node = new StatTreeNode(foldername);
                propMapperDict.Add(foldername_lower, node);

                rootNode.Nodes.Add(node);
                node.Tag = foldername;

                // The node joins rootNode before its first count is set, so the root's totals
                // include it. '\x1' is the char 1, converted to the uint 1.
                node.ImageCount='\x1';
                node.TotalFileSize=rec.size;

                return;
            }
            else
            {
                node = propMapperDict[foldername_lower];
                node.ImageCount += 1;
                node.TotalFileSize += rec.size;
            }
        }

    }

    public class ImageFormatStatFormingTask : BaseStatFormingTask
    {
        StatTreeNode OtherNode = null;
        public ImageFormatStatFormingTask(TDuplicateGroups duplicateGroups)
            : base(duplicateGroups)
        {
        }

        public override void CreateClusterGroup()
        {
            this.rootNode = new StatTreeNode("All formats");
            this.AddBaseNodes();
        }

        /// <summary>
        /// Six format nodes carry their extension set as Tag, which CategorizeRec reads as a
        /// HashSet&lt;string&gt;. "Others" has no Tag and is kept in OtherNode as the fallback.
        /// </summary>
        public void AddBaseNodes()
        {
            StatTreeNode aNode = new StatTreeNode("JPEG");
            aNode.Tag = SearchParameter.GetExtensions(SearchImageType.Jpeg);
            rootNode.Nodes.Add(aNode);

            aNode = new StatTreeNode("RAW");
            rootNode.Nodes.Add(aNode);
            aNode.Tag = SearchParameter.GetExtensions(SearchImageType.Raw);

            aNode = new StatTreeNode("PNG");
            rootNode.Nodes.Add(aNode);
            aNode.Tag = SearchParameter.GetExtensions(SearchImageType.Png);

            aNode = new StatTreeNode("GIF");
            rootNode.Nodes.Add(aNode);
            aNode.Tag = SearchParameter.GetExtensions(SearchImageType.Gif);

            aNode = new StatTreeNode("BMP");
            rootNode.Nodes.Add(aNode);
            aNode.Tag = SearchParameter.GetExtensions(SearchImageType.Bmp);

            aNode = new StatTreeNode("PSD");
            rootNode.Nodes.Add(aNode);
            aNode.Tag = SearchParameter.GetExtensions(SearchImageType.Psd);

            aNode = new StatTreeNode("Others");
            rootNode.Nodes.Add(aNode);
            this.OtherNode = aNode;
        }

        /// <summary>
        /// Unlike the folder task, hidden records are not skipped. A deleted record still creates
        /// its extension node but adds no count or size.
        /// </summary>
        public override void CategorizeRec(TFileRecord rec)
        {
            // Key and label differ: "IMG_01.Jpg" gives key ".jpg" and label "JPG". A name without
            // an extension gives an empty key and an empty label.
            string extension = Path.GetExtension(rec.name).ToLower();
            string extensionSimple = extension.ToUpper();
            if (extensionSimple.Length > 0 && extensionSimple[0] == '.')
            {
                extensionSimple = extensionSimple.Substring(1, extensionSimple.Length - 1);
            }
            StatTreeNode node = null;
            StatTreeNode parent = null;

            // An extension seen for the first time goes under the first category whose set
            // contains its key, or else under Others.
            if (!propMapperDict.ContainsKey(extension))
            {
                foreach (StatTreeNode anode in rootNode.Nodes)
                {
                    if (anode.Tag != null && ((HashSet<string>)anode.Tag).Contains(extension))
                    {
                        parent = anode;
                        break;
                    }
                }

                if (parent == null) { parent = OtherNode; }

                node = new StatTreeNode(extensionSimple);
                propMapperDict.Add(extension, node);

                parent.Nodes.Add(node);
            }
            else
            {
                node = propMapperDict[extension];
            }

            if (!rec.isDeleted)
            {
                node.ImageCount += 1;
                node.TotalFileSize += rec.size;
            }
            // A zero total leaves the size out, e.g. "JPG 0" when only deleted records were seen.
            if (node.TotalFileSize == 0)
            {
                node.Text = string.Format("{0} {1}", extensionSimple, node.ImageCount);
            }
            else
            {
                node.Text = string.Format("{0} {1} ({2})", extensionSimple, node.ImageCount, ApplicationObject.FileSizeToString(node.TotalFileSize));
            }
        }

        /// <summary>
        /// After the shared relabeling, removes format categories that received no extension node,
        /// Others included. Going backwards keeps RemoveAt from shifting indices still to be
        /// visited.
        /// </summary>
        public override void FinishClusterStat()
        {
            base.FinishClusterStat();

            // remove some root nodes without child.
            for (int i = rootNode.Nodes.Count - 1; i >= 0; i--)
            {
                StatTreeNode node = rootNode.Nodes[i] as StatTreeNode;
                if (node.Nodes.Count == 0)
                {
                    rootNode.Nodes.RemoveAt(i);
                }
            }
        }

    }
}
