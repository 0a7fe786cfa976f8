/*
 * Declares six company and client settings: two company domain strings, a company email, and
 * client ID, number and domain values in the Advanced category. The System import is needed for
 * Guid. None of them overrides the default, so each takes the default that ClientSettingBase
 * provides.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class CompanyDomain:ClientSettingBase<string,CompanyDomain>{
		public override string Title{get{return "Company Domain";}}
		public override string Key{get{return "company.domain";}}
		public override string CategoryTitle{get{return "Company";}}
	}

	/// <summary>
	/// Uses a non-nullable Guid, unlike the Guid? settings elsewhere, so this value cannot be null.
	/// </summary>
	public class JalmeVoClientID:ClientSettingBase<Guid, JalmeVoClientID>{
		public override string Title{get{return "JalmeVo Client ID";}}
		public override string Key{get{return "jalmevo.client.id";}}
		public override string CategoryTitle{get{return "Advanced";}}
	}

	/// <summary>
	/// Shares the "jalmevo.client." key prefix with the ID and domain settings; only the last
	/// segment tells the three apart.
	/// </summary>
	public class JalmeVoClientNumber:ClientSettingBase<int,JalmeVoClientNumber>{
		public override string Title{get{return "JalmeVo Client Number";}}
		public override string Key{get{return "jalmevo.client.number";}}
		public override string CategoryTitle{get{return "Advanced";}}
	}

	public class JalmeVoClientDomain:ClientSettingBase<string, JalmeVoClientDomain>{
		public override string Title{get{return "JalmeVo Client Domain";}}
		public override string Key{get{return "jalmevo.client.domain";}}
		public override string CategoryTitle{get{return "Advanced";}}
	}

	public class CompanyDomainName:ClientSettingBase<string, CompanyDomainName>{
		public override string Title{get{return "Company Domain Name";}}
		public override string Key{get{return "company.domain.name";}}
		public override string CategoryTitle{get{return "Advanced";}}
	}

	public class CompanyEmailAddress:ClientSettingBase<string, CompanyEmailAddress>{
		public override string Title{get {return "Company Email Address";}}
		public override string Key{get {return "company.email";}}
		public override string CategoryTitle{get{return "Company";}}
	}
}
