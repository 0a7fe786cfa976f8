/*
 * Declares three nullable Guid settings that hold a filter ID for each of custom roles 1 to 3,
 * with keys that differ only in the digit. None of them overrides the default, and the nullable
 * type lets a role have no filter set.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class CustomRole1FilterID:ClientSettingBase<Guid?, CustomRole1FilterID>{
		public override string Title{get{return "FilterID for Custom Role 1";}}
		public override string Key{get {return "roles.custom.1.filterid";}}
		public override string CategoryTitle{get{return "Custom Roles";}}
	}

	public class CustomRole2FilterID:ClientSettingBase<Guid?, CustomRole2FilterID>{
		public override string Title{get{return "FilterID for Custom Role 2";}}
		public override string Key{get {return "roles.custom.2.filterid";}}
		public override string CategoryTitle{get{return "Custom Roles";}}
	}

	public class CustomRole3FilterID:ClientSettingBase<Guid?, CustomRole3FilterID>{
		public override string Title{get{return "FilterID for Custom Role 3";}}
		public override string Key{get {return "roles.custom.3.filterid";}}
		public override string CategoryTitle{get{return "Custom Roles";}}
	}
}
