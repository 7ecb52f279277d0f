using System.IO.IsolatedStorage;
using renrovex;
using Xunit;

// One class, so that the tests, which share the phone's statics, run one at a time.
public class AppTests
{
    const string Beijing = "北京市东城区 100010\n北京市西城区 100032\n北京市朝阳区 100020\n北京市海淀区 100080";

    [Fact]
    public void LaunchShowsThePageAndLooksUpWhatIsTypedOrSearched()
    {
        var phone = new Phone();
        // The box already holds "", so this changes nothing and raises no TextChanged.
        Assert.Contains("txtLu: \n", phone.Press("txtLu="));
        Assert.Contains("txtbLu: " + Beijing + "\n", phone.Press("txtLu=北京"));
        Assert.Contains("txtbLu: " + Beijing + "\n", phone.Press("btnsearch"));
        Assert.Contains("txtbLu: \n", phone.Press("txtLu="));
    }

    [Fact]
    public void TombstoningKeepsTheTypedTextAndItsAnswer()
    {
        var phone = new Phone();
        phone.Press("txtLu=北京");
        Assert.Equal("", phone.Press("start"));
        // Cleared so that the last check proves reactivation set it again.
        App.TransientData = null;
        Assert.Contains("txtLu: 北京\ntextBlock2: \ntxtbLu: " + Beijing + "\n", phone.Press("back"));
        Assert.Equal("北京", App.TransientData);
    }

    [Fact]
    public void SearchAnswersEveryMatchInFileOrderAndNothingForNoMatch()
    {
        Assert.Equal("北京市海淀区 100080\n上海市黄浦区 200001\n上海市浦东新区 200120", Search.Instance.GetAddressPostcode("海"));
        Assert.Equal("", Search.Instance.GetAddressPostcode("伦敦"));
        // Only the text before a line's last space is searched, so a postcode matches nothing.
        Assert.Equal("", Search.Instance.GetAddressPostcode("100010"));
    }

    [Fact]
    public void PersistedDataIsNullOnFirstLaunchAndKeptAcrossCloseAndLaunch()
    {
        IsolatedStorageFile.GetUserStoreForApplication().Remove();
        App.PersistedData = null;
        new Phone();
        Assert.Null(App.PersistedData);

        App.PersistedData = "kept";
        // Back on a running app closes it, saves the settings file and leaves an empty screen.
        Assert.Equal("", new Phone().Press("back"));
        App.PersistedData = null;
        new Phone();
        Assert.Equal("kept", App.PersistedData);
    }
}
