/*
 * Declares a string integrations setting that holds an email to use for integration users who have
 * none, with no default override.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class EmailForCanvasUserID:ClientSettingBase<string,EmailForCanvasUserID>{
		public override string Title{get{return "Email to use for canvas users without an email";}}
		public override string Key{get{return "integrations.canvas.email.for.userid";}}
		public override string CategoryTitle{get{return "Integrations";}}
	}
}
