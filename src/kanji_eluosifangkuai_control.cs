/*
 * Runs the falling-kanji board, a grid of 6 columns by 9 rows where int_array holds kanji codes,
 * level_array merge levels and gameobject_array the TextMesh objects. A kanji spawns at (3,8) and
 * drops on a timer or by arrow keys. On landing, stop_and_check starts a chain: check_merge_y,
 * check_merge_x, check_kill_x, check_kill_y, check_fall. Each check handles at most one event,
 * stores it in shared fields and resumes from an Invoke callback, or directly for falls; a pass
 * with no event spawns the next kanji. Merges and clears change the data at once, the display
 * later, and raise the score, which sets drop speed.
 */
using UnityEngine;

public class kanji_eluosifangkuai_control : MonoBehaviour
{
    public GameObject obj_score, pre_kanji;
    
    public GameObject less1500, more1500;
    
    /// <summary>
    /// True only while a falling kanji can move: new_kanji sets it, stop_and_check and destroy_game
    /// clear it, so keys and the drop timer stay idle while a landing is resolved.
    /// </summary>
    private bool down_flag;

    /// <summary>
    /// Set by new_game and cleared by destroy_game; new_kanji spawns nothing while it is false,
    /// which also ends any chain still scheduled after leaving the game.
    /// </summary>
    private bool game_flag;
    
    // 展示到屏幕上了，不要重名
    // kanji的unicode,-1表示空（黑色）
    private int[,] int_array = new int[6,9];

    // 汉字等级，控制消除得分
    private int[,] level_array = new int[6,9];

    private int down_counter;
    
    /// <summary>
    /// FixedUpdate drops once down_counter exceeds this, so 50 means one row every 51 fixed steps;
    /// refresh_down_speed_wall lowers it as the score grows.
    /// </summary>
    private int down_speed_wall;

    /// <summary>
    /// 0 to 6, set together with the wall; from 5 up, new_kanji makes the new object's vertical
    /// glide faster.
    /// </summary>
    private int down_speed_level;
    
    /// <summary>
    /// Display object for each cell, indexed [column, row] like int_array; filled on landing, moved
    /// down by change_position_when_fall and destroyed on merge or clear.
    /// </summary>
    private GameObject[,] gameobject_array = new GameObject[7,9];

    private GameObject now_kanji;
    /// <summary>
    /// [0] is the column 0 to 5, [1] the row 0 (bottom) to 8; get_position draws it at x = column +
    /// 13.5, y = row - 0.5, so the spawn cell (3,8) is at (16.5, 7.5).
    /// </summary>
    private Vector2Int now_kanji_int_position;

    private int now_kanji_unicode;
    /// <summary>
    /// The preview shown in pre_kanji; new_kanji turns it into now_kanji_unicode and rolls the next
    /// one.
    /// </summary>
    private int pre_kanji_unicode;

    // 合并后可能引起一系列事件，用来统一消化合并结果
    private int need_merge_i;
    /// <summary>
    /// With need_merge_i, this locates the one pending merge: when merge_x is true, (i,j) is
    /// removed and (i+1,j) shows the result; when false, (i,j+1) is removed and (i,j) shows it.
    /// </summary>
    private int need_merge_j;
    private bool merge_x;
    
    // 同样的，用来统一消化消除事件
    private bool kill_x;
    /// <summary>
    /// Inclusive ends of the run waiting to be destroyed; kill_x says whether it lies along row
    /// deleteEnd[1] or column deleteEnd[0].
    /// </summary>
    private Vector2Int deleteStart, deleteEnd;
    
    /// <summary>
    /// Cell a kanji has just fallen into; its object comes from the cell directly above.
    /// </summary>
    private Vector2Int fallPosition;

    
    // 合并消除结果展示在屏幕的时间
    private float merge_time, kill_time , fall_time;

    // 是否wall过一个汉字时，有合并或消除事件
    private bool check_sth_flag;
    
    // 分数
    private int score;
    
    /// <summary>
    /// Read only by left, right, down and FixedUpdate; merge and clear steps already scheduled with
    /// Invoke still run while paused.
    /// </summary>
    private bool pause_flag;

    private AudioSource mas;
    // Start is called before the first frame update
    void Start()
    {
        pause_flag = false;
        mas = gameObject.GetComponent<AudioSource>();

        game_flag = false;
        down_flag = false;
        check_sth_flag = false;
        
        // merge_time and kill_time are the seconds a merged pair or a cleared run stays tinted
        // before return_to_black_when_merge or delete_when_kill updates the display.
        merge_time = 0.75f;

        kill_time = 0.5f;
        fall_time = 0.04f;
        
        // 分数归零
        score = 0;

        // 下降速度等级
        down_speed_level = 0;

        // 下降速度，50约为：frame=50/25fps=2s掉一格
        down_speed_wall = 50;

        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                // 清零
                level_array[i, j] = -1;
                int_array[i, j] = -1;
                gameobject_array[i, j] = null;
            }
        }

        // 游戏中汉字还不存在，可用来判断失败
        now_kanji = null;

        // 让出第一次十二生肖的概率
        int index = Random.Range(0, 13);
        // Random.Range with ints excludes 13, giving 0 to 12; index 0 is rerolled once, so it
        // comes up with chance 1/13 × 1/13 = 1/169 rather than 1/13.
        if (index == 0)
        {
            index = Random.Range(0, 13);
        }

        pre_kanji_unicode = kanji.dictionary_unicode.eluosifangkuai_useable_kanji_list[index];
        pre_kanji.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[pre_kanji_unicode];
    }
    
    public void start_pause()
    {
        pause_flag = true;
    }

    public void end_pause()
    {
        pause_flag = false;
    }

    #region base helper

    // 根据横纵位置，得到绝对位置
    Vector3 get_position(Vector2Int kanji_int_position)
    {
        // 中间，视野约为最左-13，最右14
        return new Vector3(kanji_int_position[0] + 13.5f, kanji_int_position[1] - 0.5f, 0.0f);
    }

    // 各等级分数
    int score_of_level(int level)
    {
        // Levels 1 to 7 follow this table; any other level gives 25 × level, e.g. level 8 gives
        // 200.
        if (level == 1)
        {
            return 10;
        }

        if (level == 2)
        {
            return 25;
        }

        if (level == 3)
        {
            return 45;
        }

        if (level == 4)
        {
            return 70;
        }

        if (level == 5)
        {
            return 100;
        }

        if (level == 6)
        {
            return 135;
        }
        
        if (level == 7)
        {
            return 175;
        }

        return 25 * level;
    }

    #endregion

    #region game1_work

    // 开始下一轮，用于游戏初始化，下次一开始点击入口就会执行的东西
    public void prepare_for_new_game()
    {
        // Merge and clear steps still pending from the last game are dropped with its board.
        CancelInvoke();
        // Every cell is emptied and its object destroyed, and the falling object too, so new_game
        // later spawns onto a clear board.
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                // 清零
                level_array[i, j] = -1;
                int_array[i, j] = -1;
                if (gameobject_array[i, j] != null)
                {
                    Destroy(gameobject_array[i, j]);
                    gameobject_array[i, j] = null;
                }
            }
        }
        
        if (now_kanji != null)
        {
            Destroy(now_kanji);
            now_kanji = null;
        }
        
        // 分数归零
        score = 0;
        refresh_score();
        
        // 一些手动刷新
        refresh_down_speed_wall();
        
        // 让出第一次十二生肖的概率
        int index = Random.Range(0, 13);
        if (index == 0)
        {
            index = Random.Range(0, 13);
        }

        pre_kanji_unicode = kanji.dictionary_unicode.eluosifangkuai_useable_kanji_list[index];
        pre_kanji.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[pre_kanji_unicode];
    }
    
    public void refresh_score(){
        // 更改文本
        obj_score.GetComponent<TextMesh>().text = score.ToString();
        
        // At 1000 or more, more1500 is shown and less1500 hidden, otherwise the reverse;
        // kanji_back reads this pair when the player leaves.
        if (score >= 1000)
        {
            more1500.SetActive(true);
            less1500.SetActive(false);
        }
        else
        {
            less1500.SetActive(true);
            more1500.SetActive(false);
        }
    }

    // 根据分数设定下降速度等级
    public void refresh_down_speed_wall()
    {
        // Bands are checked from the lowest up: score 450 fails < 200 and < 400 but passes < 666,
        // giving wall 35, level 2.
        if (score < 200)
        {
            down_speed_wall = 50;
            down_speed_level = 0;
        }
        else if (score < 400)
        {
            down_speed_wall = 40;
            down_speed_level = 1;
        }
        else if (score < 666)
        {
            down_speed_wall = 35;
            down_speed_level = 2;
        }
        else if (score < 1000)
        {
            down_speed_wall = 25;
            down_speed_level = 3;
        }
        else if (score < 1500)
        {
            down_speed_wall = 21;
            down_speed_level = 4;
        }
        else if (score < 2000)
        {
            down_speed_wall = 15;
            down_speed_level = 5;
        }
        else
        {
            down_speed_wall = 10;
            down_speed_level = 6;
        }
    }

    public void new_game()
    {
        // 真正开始游戏，放出第一个
        game_flag = true;
        // game_flag has to be set first, as new_kanji returns without it; kanji_enter calls this
        // two seconds after prepare_for_new_game.
        new_kanji();
    }

    // 退出游戏！
    public void destroy_game()
    {
        // Board and falling object stay in place until prepare_for_new_game clears them; a merge
        // or clear step already scheduled still runs, but its chain ends in new_kanji.
        down_flag = false;
        game_flag = false;
    }

    // 产生新的汉字
    void new_kanji()
    {
        // 游戏结束
        if (int_array[3, 8] > 0 || !game_flag)
        {
            // A kanji left in the spawn cell (3,8) ends the game: nothing spawns and down_flag
            // stays false, so keys and dropping stop.
            return;
        }
        
        // 重新允许下降
        down_flag = true;

        // 设定当前字符
        now_kanji_unicode = pre_kanji_unicode;
        // 随机生成新字符
        // 让出第一次十二生肖的概率
        int index = Random.Range(0, 13);
        // Here index 0 is rerolled only when the second roll is 5 to 9, half the time, so its
        // chance is 1/13 × (1/2 + 1/2 × 1/13) = 7/169.
        if (index == 0 && Random.Range(0, 10) > 4)
        {
            index = Random.Range(0, 13);
        }
        pre_kanji_unicode = kanji.dictionary_unicode.eluosifangkuai_useable_kanji_list[index];
        
        // 首先更新预测图像
        pre_kanji.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[pre_kanji_unicode];
        
        // 生成汉字图像
        now_kanji = (GameObject)Instantiate(Resources.Load("Prefabs/kanji_text"));
        
        // 更换图像和unicode，一定要，因为预加载 
        now_kanji.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[now_kanji_unicode];
        
        // 更换得到横纵坐标
        now_kanji_int_position = new Vector2Int(3, 8);
        
        // 更换位置
        now_kanji.transform.position = get_position(now_kanji_int_position);

        // A one-row glide takes 20 fixed steps at 0.05 but 10 at 0.1; from level 5 a drop comes
        // every 16 or 11 steps, so only the faster glide keeps up.
        if(down_speed_level >= 5){
            now_kanji.GetComponent<smooth_move>().beFast();
        }
    }
    
    // 经过y方向合并，可能发生一系列事件
    
    // 回到黑白
    void return_to_black_when_merge()
    {
        // 接下来，需要重新回到黑白
            
        // 把前面显示消除前结果的，换成显示消除后结果的
        if (merge_x)
        {
            // Horizontal case: the left partner's object goes, and the right one, which already
            // holds the result in int_array, gets its new text and the dark grey colour back.
            Destroy(gameobject_array[need_merge_i, need_merge_j]);
            
            gameobject_array[need_merge_i + 1, need_merge_j]
                .GetComponent<TextMesh>().text
                = kanji.dictionary_unicode.int_to_string_dic[int_array[need_merge_i + 1, need_merge_j]];
            
            // 更改颜色，回到之前灰黑色
            gameobject_array[need_merge_i + 1, need_merge_j]
                .GetComponent<TextMesh>().color
                = new Color(0.25f, 0.25f, 0.25f, 0.9f);
            
            // 检查其他可能发生的消除
            // 本来是会调用合并函数的，因为发生了合并，结果只能放在消除函数里了
            check_merge_x();
        }
        else
        {
            Destroy(gameobject_array[need_merge_i, need_merge_j + 1]);
            
            gameobject_array[need_merge_i, need_merge_j]
                .GetComponent<TextMesh>().text
                = kanji.dictionary_unicode.int_to_string_dic[int_array[need_merge_i, need_merge_j]];
            
            // 更改颜色，回到之前灰黑色
            gameobject_array[need_merge_i, need_merge_j]
                .GetComponent<TextMesh>().color
                = new Color(0.25f, 0.25f, 0.25f, 0.9f);
            
            // Rescanning from check_merge_y clears check_sth_flag and repeats the full pass, while
            // the horizontal case goes on from check_merge_x.
            check_merge_y();
        }
    }
    
    // 统一执行消除函数
    void delete_when_kill()
    {
        if (kill_x)
        {
            // The board data was cleared when the run was found; this only destroys the red
            // objects, e.g. columns deleteStart[0] to deleteEnd[0] of row deleteEnd[1].
            for (int x = deleteStart[0]; x <= deleteEnd[0]; x++)
            {
                Destroy(gameobject_array[x, deleteEnd[1]]);
            }
            
            // Resumes with the same kind of check, so further runs are cleared before anything
            // falls.
            check_kill_x();
        }
        else
        {
            for (int y = deleteStart[1]; y <= deleteEnd[1]; y++)
            {
                Destroy(gameobject_array[deleteEnd[0], y]);
            }
            
            check_kill_y();
        }
    }

    // 执行下落函数
    void change_position_when_fall()
    {
        // check_fall has already moved the data; the object from the cell above glides to
        // fallPosition and its reference moves down, leaving the upper slot null.
        gameobject_array[fallPosition[0], fallPosition[1]+1].GetComponent<smooth_move>().SetTarget(get_position(fallPosition));
        
        gameobject_array[fallPosition[0], fallPosition[1]] =
            gameobject_array[fallPosition[0], fallPosition[1]+1];
        gameobject_array[fallPosition[0], fallPosition[1]+1] = null;
        
        // The next fall follows at once, one row per call: a kanji at row 3 over empty rows 0 to 2
        // needs three calls.
        check_fall();
    }

    #endregion

    #region merge and kill

    // 检查横向合并
    void check_merge_x()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                // Scans each left/right pair of a row, with columns 0 to 4 as the left partner; a
                // result above 0 from get_kanji_x is taken as the merged code, stored in the right
                // cell.
                if (kanji.dictionary_unicode.get_kanji_x(int_array[i, j], int_array[i + 1, j]) > 0)
                {
                    // 更改内部存储
                    int_array[i + 1, j] = kanji.dictionary_unicode.get_kanji_x(int_array[i, j], int_array[i + 1, j]);
                    int_array[i, j] = -1;

                    // 更改等级
                    level_array[i + 1, j] = level_array[i + 1, j] + level_array[i, j] + 1;
                    // The merged level is the sum plus one: two fresh kanji (level 0) give 1,
                    // worth 10 points; level 1 with level 0 gives 2, worth 25.
                    level_array[i, j] = -1;

                    GameObject score_popup = (GameObject)Instantiate(Resources.Load("Prefabs/white_score"));

                    // 更改显示为汉字得到分
                    score_popup.GetComponent<TextMesh>().text = "+" + score_of_level(level_array[i + 1, j]);
                    // 再次，传进来的int_position，虽然[0]是最大的x-1，但之前加过了，所以还是右边那个
                    score_popup.transform.position = get_position(new Vector2Int(i + 1, j + 1));

                    // 分数变化
                    score += score_of_level(level_array[i + 1, j]);

                    // 更改全部灰白
                    gameobject_array[i, j].GetComponent<TextMesh>().color = new Color(1, 1, 1, 0.47f);

                    // Both partners stay translucent white for merge_time, until
                    // return_to_black_when_merge removes the left one.
                    gameobject_array[i + 1, j].GetComponent<TextMesh>().color = new Color(1, 1, 1, 0.47f);


                    refresh_score();
                    
                    refresh_down_speed_wall();
                    
                    // 记录信息，到时候删除这一方块
                    need_merge_i = i;
                    need_merge_j = j;
                    // Only one merge is handled per pass because these fields hold a single
                    // pending merge; the scan goes on from return_to_black_when_merge.
                    merge_x = true;
                    // 参数为方法名
                    Invoke(nameof(return_to_black_when_merge), merge_time);
                    
                    // 本次轮次发生了合并，需要再次检查
                    check_sth_flag = true;
                    
                    // 必须return，错误的话会再次销毁，应该用带参数的function或while
                    return;
                }
            }
        }
        
        // 若没有发生合并，执行消除检查
        // 本来是会调用合并函数的，因为发生了合并，结果只能放在消除函数里了
        check_kill_x();
        
    }

    // 检查竖向合并
    void check_merge_y()
    {
        // 还没开始合并，初始化为false
        check_sth_flag = false;
        
        // check_sth_flag was just reset, so only events found from here on decide whether
        // check_fall repeats the pass or spawns.
        for (int i = 0; i < 0+6; i++)
        {
            // 下面要访问一个更高的，不包括最上面一格
            for (int j = 0; j < 0+8; j++)
            {
                // A get_kanji_y(upper, lower) result above 0 merges the upper kanji onto the
                // lower; j runs only to 7 so that j + 1 stays on the board.
                if (kanji.dictionary_unicode.get_kanji_y(int_array[i, j + 1], int_array[i, j]) > 0)
                {
                    // 更改内部存储
                    int_array[i, j] = kanji.dictionary_unicode.get_kanji_y(int_array[i, j + 1], int_array[i, j]);
                    int_array[i, j + 1] = -1;

                    // 更改等级,xitems+1
                    level_array[i, j] = level_array[i, j+1] + level_array[i, j] + 1;
                    level_array[i, j+1] = -1;

                    GameObject score_popup = (GameObject)Instantiate(Resources.Load("Prefabs/white_score"));

                    // 更改显示为汉字得到分
                    score_popup.GetComponent<TextMesh>().text = "+" + score_of_level(level_array[i, j]);
                    // 再次，传进来的int_position，虽然[0]是最大的y-1，但之前加过了，所以还是右边那个
                    score_popup.transform.position = get_position(new Vector2Int(i, j + 1));

                    // 分数变化
                    score += score_of_level(level_array[i, j]);

                    // 更改全部灰白
                    gameobject_array[i, j].GetComponent<TextMesh>().color = new Color(1, 1, 1, 0.47f);

                    gameobject_array[i, j + 1].GetComponent<TextMesh>().color = new Color(1, 1, 1, 0.47f);

                    refresh_score();
                    refresh_down_speed_wall();

                    // 记录信息，到时候删除这一方块
                    need_merge_i = i;
                    need_merge_j = j;
                    // merge_x false makes return_to_black_when_merge destroy the upper object (i,
                    // j+1) and restart at check_merge_y.
                    merge_x = false;
                    // 参数为方法名
                    Invoke(nameof(return_to_black_when_merge), merge_time);

                    // 本次轮次发生了合并，需要再次检查
                    check_sth_flag = true;

                    // 必须，错误的话会再次销毁，应该用带参数的function或while
                    return;
                }
            }
        }
        
        // 若没有发生合并，执行横向合并
        // 本来是会调用合并函数的，因为发生了合并，结果只能放在下落函数里了
        check_merge_x();
    }

    // 检查消除
    void check_kill_x()
    {
        // 保证最右端3
        for (int i = 0; i < 4; i++)
        {
            // Start columns stop at 3, the last one where a run of three still fits in columns 0
            // to 5.
            for (int j = 0; j < 9; j++)
            {
                // 不包括本身
                if (level_array[i, j] <= 0)
                {
                    // Only merged kanji (level 1 or more) start or extend a run; empty cells (-1)
                    // and fresh ones (0) do not.
                    continue;
                }

                int tempi = i + 1;

                // 包括本身
                while (level_array[tempi, j] > 0)
                {
                    tempi++;
                    
                    // tempi ends one past the run; the break at 6 keeps it inside the board.
                    if (tempi >= 6)
                    {
                        break;
                    }
                }
                
                // Example: levels 2, 1, 3 in columns 1 to 3 with column 4 at 0 stop tempi at 4,
                // and 4 - 1 = 3, so columns 1 to 3 are cleared.
                if (tempi - i >= 3)
                {
                    // 消除！
                    deleteStart = new Vector2Int(i, j);
                    deleteEnd = new Vector2Int(tempi - 1, j);
                    for (int index = i; index <= tempi - 1; index++)
                    {
                        // Each cell in the run turns dark red, adds its own level score and gets a
                        // red popup one row above it.
                        gameobject_array[index, j].GetComponent<TextMesh>().color = new Color(0.53f, 0, 0, 1);
                        
                        score += score_of_level(level_array[index, j]);
                        
                        GameObject score_popup = (GameObject)Instantiate(Resources.Load("Prefabs/red_score"));
                        
                        score_popup.GetComponent<TextMesh>().text = "+" + score_of_level(level_array[index, j]);
                        score_popup.transform.position = get_position(new Vector2Int(index, j+1));

                        // 一定要改回来，否则下次调用check_kill_x还是会访问到
                        int_array[index, j] = -1;
                        level_array[index, j] = -1;
                    }

                    // 音效
                    mas.Play();
                    
                    refresh_score();
                    refresh_down_speed_wall();

                    // kill_x true makes delete_when_kill destroy along the row and resume at
                    // check_kill_x after kill_time.
                    kill_x = true;
                    Invoke(nameof(delete_when_kill), kill_time);
                    
                    // 这次check发生了消除
                    check_sth_flag = true;

                    // 必须return，应该用带参数的function或while
                    return;
                }
            }
        }
        
        // 没有变化，继续
        check_kill_y();
    }

    // 检查消除
    void check_kill_y()
    {
        // 保证最右端3
        for (int i = 0; i < 6; i++)
        {
            // Same rule up a column: start rows 0 to 6, runs of three or more merged kanji stacked
            // vertically.
            for (int j = 0; j < 7; j++)
            {
                // 不包括本身
                if (level_array[i, j] <= 0)
                {
                    continue;
                }

                int tempj = j + 1;

                // 包括本身
                while (level_array[i, tempj] > 0)
                {
                    tempj++;
                    
                    if (tempj >= 9)
                    {
                        break;
                    }
                }
                
                if (tempj-j >= 3)
                {
                    // 消除！
                    // 左下角
                    deleteStart = new Vector2Int(i, j);
                    // 右上角
                    deleteEnd = new Vector2Int(i, tempj - 1);
                    for (int index = j; index <= tempj - 1; index++)
                    {
                        gameobject_array[i, index].GetComponent<TextMesh>().color = new Color(0.53f, 0, 0, 1);
                        
                        score += score_of_level(level_array[i, index]);
                        
                        GameObject score_popup = (GameObject)Instantiate(Resources.Load("Prefabs/red_score"));
                        
                        score_popup.GetComponent<TextMesh>().text = "+" + score_of_level(level_array[i, index]);
                        score_popup.transform.position = get_position(new Vector2Int(i, index+1));

                        // 一定要改回来，否则下次调用check_kill_y还是会访问到
                        int_array[i, index] = -1;
                        level_array[i, index] = -1;
                    }
                    
                    // 音效
                    mas.Play();
                    
                    refresh_score();
                    refresh_down_speed_wall();
                    
                    kill_x = false;
                    Invoke(nameof(delete_when_kill), kill_time);
                    
                    // 这次check发生了消除
                    check_sth_flag = true;

                    // 必须return，应该用带参数的function或while
                    return;
                }
            }
        }

        // 没有变化，继续
        check_fall();
    }

    // 检查下落
    void check_fall()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // A cell with a code of 0 or less counts as empty; only the kanji directly above a
                // gap moves, one row per call.
                if (int_array[i, j] <= 0 && int_array[i, j+1] > 0)
                {
                    // 修改实际值，但显示还没修改
                    int_array[i, j] = int_array[i, j + 1];
                    level_array[i, j] = level_array[i, j + 1];
                    int_array[i, j + 1] = -1;
                    level_array[i, j + 1] = -1;
                    
                    fallPosition = new Vector2Int(i, j);
                    change_position_when_fall();
                    
                    // 这次check发生了下落
                    check_sth_flag = true;
                    
                    // 必须return，否则数组错误
                    return;
                }
            }
        }

        // 没有变化，继续
        if (check_sth_flag)
        {
            // check_sth_flag means a merge, clear or fall happened since the last check_merge_y,
            // so the full pass runs again; a pass with no event spawns the next kanji.
            check_merge_y();
        }
        else
        {
            // 产生新汉字，完成本次循环
            new_kanji();
        }
    }


    #endregion

    #region player control

    // 向左移动
    public void left()
    {
        if (down_flag == false) return;
        if (pause_flag) return;
        // Sideways moves check only the target cell in the current row and stay within columns 0
        // to 5.
        if (now_kanji_int_position[0] > 0 &&
            int_array[now_kanji_int_position[0] - 1, now_kanji_int_position[1]] == -1)
        {
            // 修改数值
            now_kanji_int_position[0] -= 1;

            // 修改显示
            now_kanji.GetComponent<smooth_move>().SetTarget(get_position(now_kanji_int_position));
        }
    }

    // 向右移动
    public void right()
    {
        if (down_flag == false) return;
        if (pause_flag) return;
        if (now_kanji_int_position[0] < 5 &&
            int_array[now_kanji_int_position[0] + 1, now_kanji_int_position[1]] == -1)
        {
            // 修改数值
            now_kanji_int_position[0] += 1;

            // 修改显示
            now_kanji.GetComponent<smooth_move>().SetTarget(get_position(now_kanji_int_position));
        }
    }

    // 向下移动
    public void down()
    {
        if (down_flag == false) return;
        if (pause_flag) return;
        // 当前横纵坐标
        int tempi = now_kanji_int_position[0];
        int tempj = now_kanji_int_position[1];

        // 目的的纵坐标，注意横坐标不变
        for (int i = 0; i < now_kanji_int_position[1] - 1; i++)
        {
            // Takes the lowest empty cell in rows 0 to current row - 2; falls keep columns free of
            // gaps, so that is the landing cell.
            if (int_array[tempi, i] == -1)
            {
                tempj = i;
                break;
            }
        }

        // Example: at row 8 over a column filled at rows 0 and 1, tempj is 2 and the kanji lands
        // on row 2; if the only free cell is directly below, none is found, tempj keeps the
        // current row and the step is left to FixedUpdate.
        if (now_kanji_int_position[1] > tempj + 1)
        {
            // 修改数值
            now_kanji_int_position[1] = tempj;
        }
        else
        {
            // 不能放下！下面有东西挡住了
            return;
        }

        // 修改显示
        now_kanji.GetComponent<smooth_move>().SetDownTarget(get_position(now_kanji_int_position));

        // 停下，并且检查
        stop_and_check();
    }
    
    // 停下可能引起的检查
    void stop_and_check()
    {
        // 刷新方块状态
        down_flag = false;
        // The landed kanji enters the board at level 0, so it can merge but counts toward a clear
        // only after merging; down_flag is already false, keeping input idle until new_kanji.
        int_array[now_kanji_int_position[0], now_kanji_int_position[1]] = now_kanji_unicode;
        level_array[now_kanji_int_position[0], now_kanji_int_position[1]] = 0;
        gameobject_array[now_kanji_int_position[0], now_kanji_int_position[1]] = now_kanji;

        // 检查方向键函数完毕
        // 修改下落位置函数内部会检查消除，开启之门。
        // 调用合并函数的话，该函数检查过合并失败，再调用消除，就会两次检查
        
        // 落下检查合并和消除的方法
        check_merge_y();
    }

    // 判断实际按键
    void Update()
    {
        // 优先使用上下左右
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Each key acts once per press; the three moves check down_flag and pause_flag
            // themselves.
            down();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            left();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            right();
        }
        
    }

    #endregion

    #region down

    // 自动下落
    void FixedUpdate()
    {
        // 必须防止没开始下而调用
        // 必须防止暂停时更新
        if (down_flag == true && pause_flag == false)
        {
            // 每次循环调用一次，控制速度
            down_counter++;

            // On each drop the kanji moves down one row, or lands through stop_and_check when it
            // is on row 0 or the cell below is taken.
            if (down_counter > down_speed_wall)
            {
                // 记得刷新counter
                down_counter = 0;
                
                // 检测是否应该调用停止——还没下落到最下面
                if (now_kanji_int_position[1] > 0)
                {
                    // 最下面不能再降了
                    if (int_array[now_kanji_int_position[0], now_kanji_int_position[1] - 1] == -1)
                    {
                        // 修改数值
                        now_kanji_int_position[1] -= 1;

                        // 修改显示
                        now_kanji.GetComponent<smooth_move>().SetTarget(get_position(now_kanji_int_position));
                    }
                    else
                    {
                        // 会停下来的时候！
                        stop_and_check();
                    }
                }
                else
                {
                    // 下到头时会停下
                    stop_and_check();
                }
            }
        }
    }

    #endregion
}
