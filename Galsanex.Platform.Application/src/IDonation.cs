/*
 * Minimal donation contract: DonorProfileID and Amount are non-nullable, while template, campaign,
 * appeal and fund IDs are nullable Guids.
 */
using System;

namespace Galsanex.Platform.Application
{
    public interface IDonation
    {
        Guid? DonationTemplateID { get; set; }
        Guid DonorProfileID { get; set; }
        string GivingName { get; set; }
        decimal Amount { get; set; }
        Guid? DonationCampaignID { get; set; }
        Guid? DonationAppealID { get; set; }
        Guid? FundID { get; set; }
        string InMemoryOf { get; set; }
        string InHonorOf { get; set; }
    }
}
