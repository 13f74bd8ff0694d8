namespace Lib.Properties
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	
	[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCodeAttribute()]
	internal class Resources
	{
		
		private static System.Resources.ResourceManager resourceMan;
		
		private static System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		
		internal static string lang_de
		{
			get
			{
				return ResourceManager.GetString("lang_de", resourceCulture);
			}
		}
		
		internal static string lang_en
		{
			get
			{
				return ResourceManager.GetString("lang_en", resourceCulture);
			}
		}
		
		internal static string lang_pl
		{
			get
			{
				return ResourceManager.GetString("lang_pl", resourceCulture);
			}
		}
	}
}
