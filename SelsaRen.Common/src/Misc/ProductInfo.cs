/*
 * Reads the product name and version once, when the class is first used, from the entry assembly,
 * or from this library's assembly when there is no entry assembly.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace SelsaRen.Common.Misc
{
    /// <summary>Name and version of the running program, read from its assembly.</summary>
    public sealed class ProductInfo
    {
        private static readonly ProductInfo s_instance = new ProductInfo(Assembly.GetEntryAssembly() ?? typeof(ProductInfo).Assembly);

        private ProductInfo(Assembly assembly)
        {
            var product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            // Falls back to the assembly's simple name when the product attribute is missing or
            // empty.
            ProductName = product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : assembly.GetName().Name;
            Version = assembly.GetName().Version;
        }

        public static ProductInfo Instance => s_instance;

        public string ProductName { get; }

        public Version Version { get; }

        /// <summary>The version as shown to users, e.g. "v1.0.0".</summary>
        public string FormatVersion => string.Format(CultureInfo.InvariantCulture, "v{0}.{1}.{2}", Version.Major, Version.Minor, Version.Build);
    }
}
