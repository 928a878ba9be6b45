/// <summary>
/// 实现歌曲的单间模式
/// </summary>
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds a melody as parallel arrays: Notes[k] is a note number and Time4Note[k] is its start time
/// in seconds, in ascending order. Negative numbers are stored as they are.
/// </summary>
public class Song
{
	public string Name;
	public int[] Notes;
	public float [] Time4Note;
	
	/// <summary>
	/// Shared by every Song and filled once by the first constructor; maps a beat code to a
	/// multiple of dt. 1, 2 and 4 are whole beats, -2 and -4 are a half and a quarter, and 15, 75
	/// and 25 mean 1.5, 0.75 and 0.25. A code missing from the table makes the string BuildSong
	/// throw KeyNotFoundException.
	/// </summary>
	static Dictionary<int ,float>timeDict=null;
	public Song()
	{
		if(timeDict==null)
		{
			timeDict=new Dictionary<int, float>();
			timeDict.Add(1,1);
			timeDict.Add(2,2);
			timeDict.Add(4,4);
			
			timeDict.Add(-2,0.5f);
			timeDict.Add(-4,0.25f);
			
			//附点，比如，剩余的拍数将增加一半。比如四分音符的附点，就是一个四分音符加上一个八分音符。
			timeDict.Add(15,1.5f);
			timeDict.Add(75,0.75f);
			timeDict.Add(25,0.25f);
		}
	}
	
	//note 部音符，
	public void BuildSong(int []noteIn,float dt,int repeat=1)
	{
		// Array form: each index is a slot of dt seconds; zero is a rest and produces no entry,
		// any other value becomes a note starting at i*dt. Example: {1,0,5} with dt 0.5 gives
		// Notes {1,5} at times {0,1.0}.
		int noteNum=0;
		for(int i=0;i<noteIn.Length;i++)
		{
			if(noteIn[i]!=0)
				noteNum++;
		}
		
		Notes=new int[noteNum*repeat];
		Time4Note=new float[noteNum*repeat];

		int Index=0;
		for(int r=0;r<repeat;r++)
		{
			for(int i=0;i<noteIn.Length;i++)
			{
				if(noteIn[i]==0)
					continue;

				Notes[Index]=noteIn[i];
				Time4Note[Index]=i*dt;
				Index++;
			}
		}

	}
	//字符串的形式
	/// <param name="NoteString">note:second</param>
	public void BuildSong(string NoteString ,float dt, int repeat=1)
	{
		// Tokens are split on single spaces, and empty tokens from double spaces are skipped. A
		// token is "note" or "note:beat", with a missing beat meaning 1. "a_b" is two notes
		// sharing one beat at dt/2 each, and any beat given after a pair is ignored. Note 0 is a
		// rest that only advances time. Example: "1_2 3:2" with dt 0.5 gives Notes {1,2,3} at
		// {0,0.25,0.5}, ending at 1.5.
		string[] notes = NoteString.Split(' ');
		
		int noteCount=0;
		for(int i=0;i<notes.Length;i++)
		{
			// The count must match the fill loop below: a pair counts twice, and a rest of any
			// length counts as nothing.
			if(notes[i].Length>0)
				if(notes[i].Contains("_"))
				noteCount+=2;
			else
			if(notes[i].Split(':')[0] !="0")
				noteCount++;
		}
		
		Notes =new int[noteCount*repeat];
		Time4Note=new float[noteCount*repeat];

		int Index=0;
		// currentTime is not reset between repetitions, so each copy starts where the previous one
		// ended.
		float currentTime=0;
		for(int r=0;r<repeat;r++)
		{
			for(int i=0;i<notes.Length;i++)
			{
				if(notes[i].Length==0)
					continue;
				string []parts = notes[i].Split(':');
				
				if(parts.Length<1)
					continue;
				string noteName;
				string noteLength;
				
				noteName=parts[0];
				if(parts.Length==1)
					noteLength="1";
				else
					noteLength=parts[1];
				
				if(noteName.Contains("_"))
				{
					string []splitnotes = noteName.Split('_');

					// int.Parse throws FormatException on a non-numeric part; a part such as "-5"
					// in "1_-5" parses as a negative note.
					int n1=int.Parse(splitnotes[0]);
					int n2=int.Parse(splitnotes[1]);
					Notes[Index]=n1;
					Time4Note[Index]=currentTime;
					Index++;
					currentTime+=dt*0.5f;

					Notes[Index]=n2;
					Time4Note[Index]=currentTime;
					Index++;
					currentTime+=dt*0.5f;

				}else{
				
					int n=int.Parse(noteName);
					
					// The beat is parsed for rests too, so a rest's beat code must also be in
					// timeDict.
					int beat = int.Parse(noteLength);
					
					if(n==0)
					{
						currentTime+=dt*timeDict[beat];
					}else{
						Notes[Index]=n;
						Time4Note[Index]=currentTime;
						Index++;
						currentTime+=dt*timeDict[beat];
					}


				}
			}
			
		}

	}
	
	
	
}

/// <summary>
/// Lazily built singleton list of songs; items live in CollectionBase's untyped List, and insertion
/// order sets the index that the song menu uses.
/// </summary>
public class SongManager: CollectionBase
{
	private static SongManager instance;
	public static SongManager Instance
	{
		get{
			if(instance==null)
				Init();
			return instance;
		}
	}
	public static void Init()
	{
		if(instance!=null)
			return;
		
		// The instance is assigned before any song is added because the adds go through Instance;
		// otherwise the getter would find null again and re-enter Init without end.
		instance=new SongManager();
		
		#region 为每一首歌生成music sheet
		Song song ;
		//1 小星星
		song = new Song();
		song.Name="小星星";
		// Array form with zeros as rests: 48 slots of 0.5 s holding 42 notes.
		song.BuildSong(new int[]{1,1,5,5,6,6,5,0,
									4,4,3,3,2,2,1,0,
									5,5,4,4,3,3,2,0,
									5,5,4,4,3,3,2,0,
									1,1,5,5,6,6,5,0,
									4,4,3,3,2,2,1,0}
									,0.5f,1);
		Instance.Add(song);


		//2 小老虎
		song = new Song();
		song.Name="两只老虎";
		// "5:-2" lasts half a beat, 0.25 s at dt 0.5; an unmarked token lasts a full 0.5 s.
		song.BuildSong("1 2 3 1 "+
						"1 2 3 1 "+
						"3 4 5:2 "+
						"3 4 5:2 "+
						"5:-2 6:-2 5:-2 4:-2 3 1 "+
						"5:-2 6:-2 5:-2 4:-2 3 1 "+
						"2 -5 1:2 2 "+
						"-5 1:2",0.5f,1);
		Instance.Add(song);
		
		//3 生日快乐
		song = new Song();
		song.Name="生日快乐";
		song.BuildSong("-5:-2 -5:-2 -6 -5 1 -7:2 "+
					   "-5:-2 -5:-2 -6 -5 2 1:2 "+
					   "-5:-2 -5:-2 5 3 1 -7 -6 4:-2 "+
					   "4:-2 3 1 2 1:2 ",0.6f,1);
		Instance.Add(song);
		
		//4 粉刷匠
		song = new Song();
		song.Name="粉刷匠";
		//0.625 =  60/min /92 * 0.6
		song.BuildSong("5:-2 3:-2 5:-2 3:-2 5:-2 3:-2 1 2:-2 4:-2 3:-2 2:-2 "+
						"5:2 "+
						"5:-2 3:-2 5:-2 3:-2 5:-2 3:-2 1 2:-2 4:-2 3:-2 2:-2 "+
						"1:2 2:-2 2:-2 4:-2 4:-2 3:-2 1:-2 5 2:-2 4:-2 3:-2 2:-2 "+
						"5:2 "+
						"5:-2 3:-2 5:-2 3:-2 5:-2 3:-2 1 2:-2 4:-2 3:-2 2:-2 "+
						"1:2 ",0.625f,1);
		Instance.Add(song);
		
		//5 小红帽 1 2 3_4| 5 3_1| 8 6_4| 5_5 3|
		song = new Song();
		song.Name="小红帽";
		song.BuildSong("1_2 3_4 5 3_1 8 6_4 5_5 3 1_2 3_4 5_3 2_1 2 3 2 5 "+
						"1_2 3_4 5 3_1 8 6_4 5 3 1_2 3_4 5_3 2_1 2 3 "+
						"1 1 8 6_4 5_5 1 8 6_4 5 3 1_2 3_4 5_3 2_1 2 3 1 1",0.54545456f,1);
		Instance.Add(song);
		
		//6 新年好
		song = new Song();
		song.Name="新年好";
		song.BuildSong("1_1 1 -5 3_3 3 1 1_3 5 5 4_3 2:2 "+
					   "2_3 4 4 3_2 3 1 1_3 2 -5 -7_2 1:2 ",0.6f,1);
		Instance.Add(song);

		//7上学歌
		song = new Song();
		song.Name="上学歌";
		song.BuildSong("1_2 3_1 5 0 6_6 8_6 5 0 6_6 8 5_6 3 6_5 3_5 3_1 2_3 1 0 "+
						"1_2 3_1 5 0 6_6 8_6 5 0 6_6 8 5_6 3 6_5 3_5 3_1 2_3 1:2",0.6f,1);
		Instance.Add(song);

		//8 铃儿响叮当
		song = new Song();
		song.Name="铃儿响叮当";
		song.BuildSong("3_3 3 3_3 3 3_5 1_2 3:2 "+
						"4_4 4_4 4_3 3 3_2 2_1 2 5 "+
						"3_3 3 3_3 3 3_5 1_2 3:2 "+
						"4_4 4_4 4_3 3 5_5 4_2 1 "+
						"-5 -5_3 2_1 -5 -5_3 2_1 -6 -6 -6_4 3_2 -7 "+
						"-5 5_5 4_2 3 1_-5 -5_3 2_1 -5:2 "+
						"-5_3 2 1 -6 -6_4 3_2 "+
						"5_5 5_5 6_5 4_2 1:2 "+
						"3_3 3 3_3 3 3_5 1_2 3:2 "+
						"4_4 4_4 4_3 3 3_2 2_1 2 5 "
						,0.5555556f,1);
		Instance.Add(song);
		
		
		//9 欢乐颂
		song = new Song();
		song.Name="欢乐颂";
		//1.1818181818181818181818181818
		//0.454545455

		song.BuildSong("3 3 4 5 5 4 3 2 1 1 2 3 3:15 2:-2 2 0 "+
						"3 3 4 5 5 4 3 2 1 1 2 3 2:15 1:-2 1 0 "+
						"2 2 3 1 2 3_4 3 1 2 3_4 3 2 1 2 -5 "+
						"3 3 3 4 5 5 4 3 4_2 1 1 2 3 2:15 1:-2 1 0 "
						,0.45454545f,1);
		Instance.Add(song);
		
		
		//10 小毛驴
		song = new Song();
		song.Name="小毛驴";
		song.BuildSong("1_1 1_3 5_5 5_5 6_6 6_8 5:2 4_4 4_6 3_3 3_3 2_2 2_2 5:15 5:-2 "+
						"1_1 1_3 5_5 5_5 6_6 6_8 5:2 4_4 4_6 3:-4 3:-4 3:-4 3:-4 3_3 2_2 2_3 1:2 ",0.6f,1);
		Instance.Add(song);

		//11
		song = new Song();
		song.Name="送别";
		song.BuildSong("5 3_5 8:2 6 8 5:2 5 1_2 3 2_1 2:4 5 3_5 8:15 7:-2 6 8 5:2 5 2_3 4:15 -7:-2 1:4 "+
					   "6 8 8:2 7 6_7 8:2 6_7 8_6 6_5 3_1 2:4 "+
					   "5 3_5 8:15 7:-2 6 8 5:2 5 2_3 4:15 -7:-2 1:4",0.6f,1);
		Instance.Add(song);
		
		//12
		song = new Song();
		song.Name="伦敦桥";
		//0.8333
		song.BuildSong("5:15 6:-2 5 4 3 4 5:2 2 3 4:2 3 4 5:2 5:15 6:-2 5 4 3 4 5:2 2:2 5:2 3 1 0 0 "+
						"5:15 6:-2 5 4 3 4 5:2 2 3 4:2 3 4 5:2 5:15 6 5 4 3 4 5:2 2:2 5:2 3 1 0 0",0.45454545f,1);
		Instance.Add(song);
		
		
		//13
		song=new Song();
		song.Name="洋娃娃和小熊跳舞";
		song.BuildSong("1_2 3_4 5_5 5:-4 4:-4 3:-2 4_4 4:-4 3:-4 2:-2 1_3 5 1_2 3_4 5_5 5:-4 4:-4 3:-2 4_4 4:-4 3:-4 2:-2 1_3 1 "+
						"6_6 6:-4 5:-4 4:-2 5_5 5:-4 4:-4 3:-2 4_4 4:-4 3:-4 2:-2 1_3 5 6_6 6:-4 5:-4 4:-2 5_5 5:-4 4:-4 3:-2 4_4 4:-4 3:-4 2:-2 1_3 1 ",0.6f,1);
		Instance.Add(song);
		
		//14 20，玛丽有只小羊羔
		song=new Song();
		song.Name="玛丽有只小羊羔";
		// With repeat 2 the note count doubles from 26 to 52. One pass spans 15.5 beats, which is
		// 9.3 s at dt 0.6, so the second copy begins at 9.3 s.
		song.BuildSong("3:75 2:-4 1_2 3_3 3 2_2 2 3_5 5 3:75 2:-4 1_2 3_3 3_3 2_2 3_2 1:15",0.6f,2);
		Instance.Add(song);
		
		//15 友谊地久天长
		song=new Song();
		song.Name="友谊地久天长";
		// Every lone "0" is a one-beat rest that adds 0.45454545 s and no note.
		song.BuildSong("-5 1 0 1 1 0 3 2 0 1 2 0 3 1 0 1 3 0 5 6 0 0 0 0 6 5 0 3 3 0 1 2 0 1 2 0 3 1 0 -6 -6 0 "+
						"-5 1 0 0 0 0 6 5 0 3 3 0 1 2 0 1 2 0 6 5 0 3 3 0 5 6 0 0 0 0 8 5 0 3 3 0 1 2 0 1 2 0 3 1 0 -6 -6 0 "+
						"-5 1 0 0 ",0.45454545f,1);
		Instance.Add(song);
		
		
		//16
		song=new Song();
		song.Name="哇哈哈";
		song.BuildSong("-6:-2 3:-4 3:-4 3_3 4:-2 4:-4 6:-4 3 2:-2 2:-4 2:-4 2_1 "+
					   "2:-2 2:-4 3:-4 -5 2:-2 2:-4 2:-4 2:-2 -6:-4 -7:-4 1:-2 1:-4 1:-4 1:-2 -7:-4 -6:-4 -7:-2 -7:-4 -7:-4 -7:-4 2:-4 1:-4 -7:-4 -6_-6 -6 2_2 "+
					   "2:-2 -6:-4 -7:-4 1_1 1:-2 -7:-4 -6:-4 -7:-2 -7:-4 -7:-4 -7:-4 2:-4 1:-4 -7:-4 -6_-6 -6",0.6818182f,1);
		Instance.Add(song);
		
		//17 哈巴狗
		song=new Song();
		song.Name="哈巴狗";
		song.BuildSong("1_1 1_2 3 3_3 3_4 5 6_6 5_4 3 5_5 2_3 1",0.6f,2);
		Instance.Add(song);

		//18 摇篮曲 勃拉姆斯 60 t=1
		song=new Song();
		song.Name="摇篮曲";
		song.BuildSong("3 5 2:75 3:25 4 3_3 2:-4 1:-4 -7:-4 1:-4 "+
						"2 -5 3 5 2:75 3:25 4 3_3 2:-4 3:-4 4:-4 2:-4 1:2 "+
						"2:15 2:-2 3:75 2:25 1 5 4_3 2 "+
						"-5 3 5 2:75 3:25 4 3_3 2:-4 3:-4 4:-4 2:-4 1:2",0.8f,1);
		Instance.Add(song);
		
		//19 虫儿飞
		song=new Song();
		song.Name="虫儿飞";
		song.BuildSong("3:-2 3:-4 3:-4 4_5 3 2 1:-2 1:-4 1:-4 2_3 3 -7 "+
						" -6_3 2 -6_3 2 -6_3 2:75 1:25 1 0 0 3:-2 "+
						"3:-4 3:-4 4_5 3 2 1:-2 1:-4 1:-4 2_3 3 -7  "+
						"-6_3 2 -6_3 2 -6_3 2:75 1:25 1 0 0 "+
						"3_2 5:15 4:-4 3:-4 2:15 5:-4 4:-4 3:75 4:25 "+
						"5_3 2:15 2:-4 1:-4 "+
						"-6_3 2:75 -6:25 -5_2 1 "+
						"4:25 3:25 4:25 3:25 1 "+
						"4:25 3:25 4:25 3:25 1 2 1 0 0",
						0.8333333f,1);
		Instance.Add(song);
		
		//苹果歌 
		song=new Song();
		song.Name="苹果歌";
		song.BuildSong("5 3 5 0 5 3 5 0 6 5 4 3 2 3 4 0 5 1 1 1 1_2 3_4 5 0 5 2 2 4 3 2 1 0",0.45454545f,1);
		Instance.Add(song);
		#endregion
		
	}
	
	/// <summary>
	/// Appends to CollectionBase.List; Count comes from CollectionBase.
	/// </summary>
	public void Add(Song song)
	{
		List.Add(song);
	}
	public Song this [int index]
	{
		get{
			// The cast returns null for a stored item that is not a Song; an index out of range
			// throws ArgumentOutOfRangeException.
			return List[index] as Song;
		}
	}

}
