using System.IO;
using System.Linq;
using TellaDor.HUD;
using Xunit;

public class ReplayTests : ProgramTest
{
    private Program _replay;
    private HDES_Replay_GeneralPanel _panel;

    private string[] Replay(string header)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "<ReplayHeader>" + header + "</ReplayHeader>");
        _replay = Start("replay", file);
        _panel = Panel<HDES_Replay_GeneralPanel>(_replay);
        return new[] { _panel.SimulatorText, _panel.IPText, _panel.DateText, _panel.HourText, _panel.StudentNameText }.Select(text => text.text).ToArray();
    }

    [Fact]
    public void GeneralPanelShowsTheSessionAndExits()
    {
        Assert.Equal(new[] { "SMK-0001", "IP 127.0.0.1", "2026-12-11", "10:30", "Ana" }, Replay("<Date>2026-12-11</Date><Hour>10:30</Hour><StudentName>Ana</StudentName>"));
        bool exited = false;
        Resolve<ExitGUIControlSignal>(_replay).Listen(() => exited = true);
        _panel.ExitSession.onClick.Invoke();
        Assert.True(exited);
    }

    [Fact]
    public void UnknownOrMissingHeaderFieldsLeaveTheirTexts()
    {
        Assert.Equal(new[] { "", "", "" }, Replay("<Date>-</Date><StudentName>-</StudentName>").Skip(2));
    }
}
