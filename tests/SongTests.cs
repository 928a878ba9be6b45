/*
 * Checks that Song.BuildSong turns a note list, in array or string form, into matching Notes and
 * Time4Note arrays, and that SongManager.Instance holds twenty songs with no rests left in.
 */
using System.Collections.Generic;
using Xunit;

// The engine stand-in is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SongTests
{
    static Song Build(string notes, int repeat = 1)
    {
        var song = new Song();
        song.BuildSong(notes, 1f, repeat);
        return song;
    }

    [Fact]
    public void TheTwentyBuiltInSongsBuild()
    {
        Assert.Equal(20, SongManager.Instance.Count);
        for (int i = 0; i < 20; i++)
        {
            Song song = SongManager.Instance[i];
            Assert.NotEmpty(song.Notes);
            Assert.Equal(song.Notes.Length, song.Time4Note.Length);
            Assert.DoesNotContain(0, song.Notes);
        }
        Assert.Equal("苹果歌", SongManager.Instance[19].Name);
    }

    [Fact]
    public void TheArrayFormSkipsRestsAndTimesNotesByIndex()
    {
        var song = new Song();
        // Times come from each note's index: indices 0, 2 and 3 at 0.5 give 0, 1 and 1.5.
        song.BuildSong(new[] { 1, 0, 3, 5 }, 0.5f);
        Assert.Equal(new[] { 1, 3, 5 }, song.Notes);
        Assert.Equal(new[] { 0f, 1f, 1.5f }, song.Time4Note);
    }

    [Fact]
    public void TheStringFormTimesPairsRestsAndBeatCodes()
    {
        // With a 1-beat unit, 1_2 splits a beat (0, 0.5) and 0:2 rests two beats. Codes -2 and -4
        // last a half and a quarter; 15, 75 and 25 last 1.5, 0.75 and 0.25.
        var song = Build("1_2 0:2 3:-2 4:-4 5:15 6:75 7:25 8");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, song.Notes);
        Assert.Equal(new[] { 0f, 0.5f, 3f, 3.5f, 3.75f, 5.25f, 6f, 6.25f }, song.Time4Note);
    }

    [Fact]
    public void TheStringFormCarriesTimeAcrossRepeats()
    {
        // Each pass of "1 0 2" takes 3 beats, so the second pass's notes fall at 3 and 5.
        Assert.Equal(new[] { 0f, 2f, 3f, 5f }, Build("1 0 2", 2).Time4Note);
    }

    [Fact]
    public void AnUnknownBeatCodeThrows()
    {
        Assert.Throws<KeyNotFoundException>(() => Build("1:3"));
    }
}
