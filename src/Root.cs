namespace CS_ShakeDetectionSystem
{
    /// <summary>
    /// EQLevel.json. p lists the area codes where shaking is detected ("13,14"), and is null
    /// when nothing shakes.
    /// </summary>
    public class Root
    {
        public string p { get; set; }
    }
}
