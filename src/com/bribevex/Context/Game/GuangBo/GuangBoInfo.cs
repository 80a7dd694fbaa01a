namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// One marquee notice. Client notices come from Table/ClientGuangbo; the controllable ones are
    /// skipped while the login says notices are off.
    /// </summary>
    public class GuangBoInfo
    {
        public string Content;
        public bool IsClientGuangBo;
        public bool IsCanControl;
    }
}
