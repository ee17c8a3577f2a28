/*
 * Drives level 0, the main menu, through the Scene base class, on a fresh settings file. Each test
 * advances frames, clicks screen points, then checks the saved PlayerPrefs strings, the console
 * text in Printed and the draw log in Drawn. Click runs one frame itself, so checks right after it
 * see that frame, while a later Frames call shows what lags by one frame.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 0, the main menu: jobs 1 to 7.</summary>
public class MenuTests : Scene
{
    /// <summary>
    /// Screen pixels on the 800 by 480 screen that Scene sets; the music and sound toggles share
    /// one x.
    /// </summary>
    const float ButtonX = 100, MusicY = 230, SoundY = 300;

    /// <summary>
    /// Each test gets a fresh instance, so every test starts on a newly begun menu.
    /// </summary>
    public MenuTests() => Begin(0);

    [Fact]
    public void Settings_start_on_and_are_saved()
    {
        Frames(1);
        Host.PrefsPath = Host.PrefsPath; // read the file back, as the next run would
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
    }

    [Fact]
    public void Settings_saved_off_stay_off_in_the_next_run()
    {
        PlayerPrefs.SetString("MusicOn", "False");
        // A value that is neither "True" nor "False" is expected to read back as "True".
        PlayerPrefs.SetString("SoundOn", "garbled");
        PlayerPrefs.Save();
        // Restarts the menu so that it reads the settings just saved.
        Begin(0);
        Frames(1);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Contains("button musicOff", Drawn);
    }

    [Fact]
    public void Music_button_flips_the_setting_and_the_music_follows_a_frame_later()
    {
        Frames(1);
        Click(ButtonX, MusicY);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        // Switching music off plays no click; switching it back on does, as checked below.
        Assert.DoesNotContain("sound click", Printed);
        // The AudioSource still plays on the click frame and follows the setting only one frame
        // later.
        Assert.True(GameObject.Find("Menu").GetComponent<AudioSource>().enabled);
        Frames(1);
        Assert.False(GameObject.Find("Menu").GetComponent<AudioSource>().enabled);

        Click(ButtonX, MusicY);
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Contains("sound click from Menu", Printed);
        Frames(1);
        Assert.True(GameObject.Find("Menu").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void Sound_button_flips_the_setting_with_a_click_only_when_switching_on()
    {
        Frames(1);
        Click(ButtonX, SoundY);
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.DoesNotContain("sound click", Printed);
        Click(ButtonX, SoundY);
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Contains("sound click from Menu", Printed);
    }

    [Fact]
    public void Play_shows_the_activity_indicator_clicks_and_loads_the_game()
    {
        Frames(1);
        Click(250, 100);
        Assert.Contains("activity indicator Large shown", Printed);
        Assert.Contains("sound click from Menu", Printed);
        Assert.Contains("level 1 loaded", Printed);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void More_games_clicks_and_opens_the_store_page_except_in_the_windows_editor()
    {
        Frames(1);
        Click(250, 300);
        Assert.Contains("sound click from Menu", Printed);
        Assert.Contains("open https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Printed);

        // The buffer is then cleared so the checks below see only the second click's output.
        Host.SetPlatform(RuntimePlatform.WindowsEditor);
        Output.GetStringBuilder().Clear();
        Click(250, 300);
        Assert.Contains("sound click", Printed);
        Assert.DoesNotContain("open", Printed);
    }

    [Fact]
    public void Close_button_hides_itself()
    {
        Frames(1);
        // Lands inside the close button drawn at (584, 101).
        Click(600, 110);
        Frames(1);
        Assert.False(GameObject.Find("Menu").GetComponent<Menu>().closeDialog);
        Assert.DoesNotContain("button (button) at (584, 101)", Drawn);
    }

    [Fact]
    public void Back_key_opens_the_quit_dialog_whose_left_button_quits()
    {
        Host.Key(KeyCode.Escape);
        Frames(1);
        Assert.Contains("quitDialog", Drawn);
        Assert.DoesNotContain("musicOn", Drawn);
        Assert.DoesNotContain("(play)", Drawn);
        // The dialog's left button; its right button, at (530, 310), closes it instead.
        Click(230, 310);
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void Quit_dialog_closes_by_its_right_button_or_the_back_key_again()
    {
        Host.Key(KeyCode.Escape);
        Frames(1);
        Click(530, 310);
        Frames(1);
        Assert.False(Menu.isQuit);
        Assert.Contains("button musicOn", Drawn);

        Host.Key(KeyCode.Escape);
        Frames(1);
        // A second Escape closes the open dialog without quitting.
        Host.Key(KeyCode.Escape);
        Frames(1);
        Assert.DoesNotContain("quitDialog", Drawn);
        Assert.False(Host.HasQuit);
    }

    [Fact]
    public void Menu_buttons_cannot_be_clicked_behind_the_quit_dialog()
    {
        Host.Key(KeyCode.Escape);
        Frames(1);
        // The Play button's point, which should do nothing while the dialog is open.
        Click(250, 100);
        Assert.DoesNotContain("level 1 loaded", Printed);
    }
}
