/// <summary>
/// Holds the child object names inside an applicant row, which ApplicantItem.Init uses as keys into
/// its name-to-transform dictionary. Several, such as Frame and VerticalGroup, are not read there.
/// The fields are static but not readonly, so reassigning one changes every later lookup.
/// </summary>
public class ApplicantItemLabel
{
  public static string ApplicantItem = "ApplicantItem";
  public static string Nickname = "Nickname";
  public static string Content = "Content";
  public static string Frame = "Frame";
  public static string VisitButton = "VisitButton";
  public static string VisitButtonTitle = "VisitButtonTitle";
  public static string VisitImagePlus = "VisitImagePlus";
  public static string VerticalGroup = "VerticalGroup";
  public static string AcceptButtonParent = "AcceptButtonParent";
  public static string AcceptButton = "AcceptButton";
  public static string AcceptButtonText = "AcceptButtonText";
  public static string RefuseButtonParent = "RefuseButtonParent";
  public static string RefuseButton = "RefuseButton";
  public static string RefuseButtonText = "RefuseButtonText";
}
