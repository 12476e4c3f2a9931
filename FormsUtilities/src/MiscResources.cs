/*
 * Loads each embedded image once per assembly and resource name, and returns the cached Image on
 * later calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Utilities;

namespace FormsUtilities
{
   public static class MiscResources
   {
      public static Image GetImage(Assembly containerAssembly, string resourceName)
      {
         // The key pairs the assembly's full name with the resource name, so equal resource names
         // in different assemblies stay separate.
         var key = new Tuple<string,string>(containerAssembly.FullName, resourceName);
         if (s_imagesMap.ContainsKey(key))
         {
            return s_imagesMap[key];
         }
         else
         {
            Image image = Image.FromStream(AssemblyInfo.GetEmbeddedObjectStream(containerAssembly, resourceName));
            s_imagesMap.Add(key, image);
            return image;
         }
      }

      static readonly Dictionary<Tuple<string, string>, Image> s_imagesMap = new Dictionary<Tuple<string, string>, Image>();
   }
}
