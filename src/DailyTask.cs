/*
 * Reads the daily mission table and derives today's three missions from it. Init must run first:
 * it loads the table text into dailyTaskData and unloads the asset. The description, target and
 * reward methods each fetch today's three ids from GameData. Each id is used directly as a line
 * index into the table split on newlines, and one comma-separated column is read: 1 for the
 * description, 2 for a lower-upper range, 3 for money and 4 for gold.
 */
using UnityEngine;

/// <summary>
/// 每日任务类 用于适配由数据读写进行的信息整合和提取 以及显示
/// </summary>
public class DailyTask:MonoBehaviour {

    /// <summary>
    /// 每日任务数据
    /// </summary>
    public static string dailyTaskData;
    
    /// <summary>
    /// 每日任务数据
    /// </summary>
    public static TextAsset dailyTaskOrigindata;//存储原始字符串


    public static int[] GenerateDailyTaskData() {
        int[] s = new int[3];//任务编号存储
        s = GameData.readTodayTask();//读取今日任务编号

        int[] f = new int[3];//任务完成情况数据
        for(int i = 0;i < 3;i++) {
            char delimiter = '\n';//行分隔符
            string l = dailyTaskData.Split(delimiter)[s[i]];//提取一行表格
            delimiter = ',';//列分隔符
            string t = l.Split(delimiter)[2];//行内条件
            delimiter = '-';
            int lower = int.Parse(t.Split(delimiter)[0]);//下限
            int upper = int.Parse(t.Split(delimiter)[1]);//上限
            // Random.Range with ints excludes the upper bound, so a range cell of 5-10 yields 5 to
            // 9.
            f[i] = UnityEngine.Random.Range(lower,upper);//得到结果
        }
        return f;
    }

    public static string[] GenerateDailyTaskDescription() {
        int[] s = new int[3];//任务编号存储
        s = GameData.readTodayTask();//读取今日任务编号
        string[] f = new string[3];//任务完成情况数据
        for(int i = 0;i < 3;i++) {
            char delimiter = '\n';//行分隔符
            string l = dailyTaskData.Split(delimiter)[s[i]];//提取一行表格
            delimiter = ',';//列分隔符
            f[i] = l.Split(delimiter)[1];//行内条件
        }
        return f;
    }

    public static int[] GenerateDailyTaskId() {
        int[] taskId = new int[3];//3个任务id
        taskId = GameData.readTodayTask();

        // On the first run, slot 0 is fixed to 10, and the other two slots get distinct ids from 1
        // to 17 that avoid every value currently in the array. The flag is then cleared and saved.
        if(GameData.readIsFirstDailyTask() == true) {
            taskId[0] = 10;
            int i = 1;
            while(i < 3) {
                int num = UnityEngine.Random.Range(1,18);//产生任务
                int j = 0;
                for(;j < 3;j++) {
                    if(num == taskId[j]) {
                        break;
                    }
                }
                if(j == 3) {
                    taskId[i] = num;
                    ++i;
                }
            }
            GameData.setIsfirstDailyTask(false);
            GameData.saveData();
            return taskId;
        }
        int index = 0;
        // Later runs redraw all three slots from 1 to 17. Each draw rejects 10 and any value
        // currently in the array, which includes the earlier ids still sitting in slots not yet
        // replaced.
        while(index < 3) {
            int num = UnityEngine.Random.Range(1,18);//产生任务
            int j = 0;
            for(;j < 3;j++) {
                if(num == taskId[j] || num == 10) {
                    break;
                }
            }
            if(j == 3) {
                taskId[index] = num;
                ++index;
            }
        }
        return taskId;
    }
    public static int[] GetDailyTaskGold() {
        int[] taskId = new int[3];//任务编号存储
        taskId = GameData.readTodayTask();//读取今日任务编号

        int[] g = new int[3];//5列是奖励金币数据

        for(int i = 0;i < 3;i++) {
            char delimiter = '\n';//行分隔符
            string l = dailyTaskData.Split(delimiter)[taskId[i]];//提取一行表格
            delimiter = ',';//列分隔符
            string t = l.Split(delimiter)[4];//行内条件
            //somehow t.CompareTo("") != 0 because of unknown string ""
            for(int k = 0;k < t.Length;k++){
                if(t[k]< ' '){
                    t = t.Replace(t[k].ToString(),string.Empty);
                }
            }
        
            if(t.CompareTo(string.Empty)==0){
                g[i] = 0;
            }else{
                g[i] = int.Parse(t);
            }
     
        }
        return g;
    }

    public static int[] GetDailyTaskMoney() {
        int[] taskId = new int[3];//任务编号存储
        taskId = GameData.readTodayTask();//读取今日任务编号

        int[] m = new int[3];//4列是奖励金钱数据

        for(int i = 0;i < 3;i++) {
            char delimiter = '\n';//行分隔符
            string l = dailyTaskData.Split(delimiter)[taskId[i]];//提取一行表格
            delimiter = ',';//列分隔符
            string t = l.Split(delimiter)[3];//行内条件
            // An empty money cell counts as 0. Unlike the gold column, no control characters are
            // stripped here.
            if(t.CompareTo(string.Empty) == 0) {
                m[i] = 0;
            } else {
                m[i] = int.Parse(t);
            }
        }
        return m;
    }

    public static void Init(){
        dailyTaskOrigindata = Resources.Load("gameData/dailymission") as TextAsset;
        dailyTaskData = dailyTaskOrigindata.text;
        Resources.UnloadAsset(dailyTaskOrigindata);
    }
}
