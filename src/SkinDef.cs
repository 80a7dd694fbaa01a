/// <summary>
/// Skin row copied from the metadata, holding image names and three numbered pairs of light
/// intensity and rotation, with rotations kept as text.
/// </summary>
public class SkinDef : BasedDef
{
	public int Type { get; set; }
	public string Image { get; set; }
    // 展示图片 有大图就放大图 否则就只展示一张
    public string ShowImage { get; set; }


    public int IsLightCircle { get; set; }

    public double lightIntensity1 { get; set; }
    public string lightRotation1 { get; set; }

    public double lightIntensity2 { get; set; }
    public string lightRotation2 { get; set; }

    public double lightIntensity3 { get; set; }
    public string lightRotation3 { get; set; }
}
