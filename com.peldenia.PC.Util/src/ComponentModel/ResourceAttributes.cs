/*
 * Attributes whose display name, description or category text comes from the resources of the
 * given type, looked up by key. The display name and description resolve once, in the constructor,
 * and keep the base default when the key is missing. The category passes the key to the base
 * class, which asks GetLocalizedString for the text when Category is first read.
 */
namespace com.peldenia.PC.Util.ComponentModel {
	using System;
	using System.ComponentModel;
	using System.Resources;

	public sealed class ResourceDisplayNameAttribute : DisplayNameAttribute {
		private ResourceManager _resourceManager = null;
		public ResourceDisplayNameAttribute(string displayNameKey, Type resourceType) {
			if (_resourceManager == null)
				_resourceManager = new ResourceManager(resourceType);

			string resourceValue = _resourceManager.GetString(displayNameKey);
			if (resourceValue != null)
				base.DisplayNameValue = resourceValue;
		}
	}

	public sealed class ResourceDescriptionAttribute : DescriptionAttribute {
		private ResourceManager _resourceManager = null;

		public ResourceDescriptionAttribute(string descriptionKey, Type resourceType) {
			if (_resourceManager == null)
				_resourceManager = new ResourceManager(resourceType);

			string resourceValue = _resourceManager.GetString(descriptionKey);
			if (resourceValue != null)
				base.DescriptionValue = resourceValue;
		}
	}

	public sealed class ResourceCategoryAttribute : CategoryAttribute {
		private ResourceManager _resourceManager = null;

		public ResourceCategoryAttribute(string categoryKey, Type resourceType) : base(categoryKey) {
			if (_resourceManager == null)
				_resourceManager = new ResourceManager(resourceType);
		}

		/// <summary>
		/// A key missing from the resources falls back to the base class's lookup of the standard
		/// category names.
		/// </summary>
		protected override string GetLocalizedString(string value) {
			string resourceValue = _resourceManager.GetString(value);
			if (resourceValue != null)
				return resourceValue;
			return base.GetLocalizedString(value);
		}
	}
}
