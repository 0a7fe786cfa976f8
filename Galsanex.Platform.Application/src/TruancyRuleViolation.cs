/*
 * Carries one student's breach of a truancy rule: the matching attendance records, the rule, a
 * nullable punishment type ID and a Punishment object.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
	public class TruancyRuleViolation
	{
		public Guid StudentID { get; set; }
		public string StudentTitle { get; set; }
		public Guid? PunishmentTypeID { get; set; }
		public List<Attendance.Full> ViolatedOn { get; set; }
		public TruancyRule.Full ViolatedRule { get; set; }
		public Punishment ApplyPunishment {get;set;}
	}
}
