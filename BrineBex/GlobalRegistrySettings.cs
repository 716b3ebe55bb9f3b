using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace BrineBex
{
    /// <summary>
    /// The models BrineBex has opened, kept in the current user's registry as one value per
    /// model (model name -> model file path) under Software\BrineBex\Models.
    /// </summary>
    public static class GlobalRegistrySettings
    {
        private const string ModelsKey = @"Software\BrineBex\Models";

        private static string[] modelNames = new string[0];
        private static string[] modelPaths = new string[0];

        public static int ModelCount
        {
            get { return modelNames.Length; }
        }

        public static string[] ModelNames
        {
            get { return (string[])modelNames.Clone(); }
        }

        public static string[] ModelPaths
        {
            get { return (string[])modelPaths.Clone(); }
        }

        /// <summary>
        /// Reads the registered models from the registry.
        /// </summary>
        public static void Load()
        {
            List<string> names = new List<string>();
            List<string> paths = new List<string>();

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ModelsKey))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                    {
                        string path = key.GetValue(name) as string;
                        if (String.IsNullOrEmpty(name) || String.IsNullOrEmpty(path))
                            continue;

                        names.Add(name);
                        paths.Add(path);
                    }
                }
            }

            modelNames = names.ToArray();
            modelPaths = paths.ToArray();
        }

        /// <summary>
        /// Registers a model, or points an already registered one at a new path.
        /// </summary>
        public static void CreateNewModelKey(string name, string path)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name", "The model has no name.");

            // A relative path is stored in full, so the recent list works from any folder.
            if (!String.IsNullOrEmpty(path) && !Path.IsPathRooted(path))
                path = Path.GetFullPath(path);

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ModelsKey))
            {
                key.SetValue(name, path);
            }
            Load();
        }

        /// <summary>
        /// Removes a model from the registry. A model that is not registered is ignored.
        /// </summary>
        public static void DeleteModelKey(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ModelsKey, true))
            {
                if (key != null && name != null)
                    key.DeleteValue(name, false);
            }
            Load();
        }
    }
}
