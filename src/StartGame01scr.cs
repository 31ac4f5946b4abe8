using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Swipe mini-game. After a button press, circles spawn at x 76 at a rising rate, and dragging
/// draws a trail of up to seven points.
/// </summary>
public class StartGame01scr : DoSmthOnScr {
    public GameObject boom;
    public GameObject circ;
    public LocTextScr text;
    Vector3 mp, pos2;
    bool start;

    public GameObject lightObj;
    GameObject newObj;     // Объект линии
    LineRenderer lineRenderer; // Компонент LineRenderer на объекте линии
    Vector3 dotPos;        // Положение новой вершины
    Vector3 mousePos2;
    List<Vector3> toD = new List<Vector3>();
    int maxAtackStep = 7;   // Максимальное количество вершин
    int dotCount;          // Счетчик вершин
    float distForNew = .2f; // Минимальное расстояние для новой вершины
    float distance;         // Расстояние до новой вершины
    bool startTouch;

    public float count;

    public float tim = 1;
    public void Start()
    {

    }
    public override void doThis(int button_id)
    {
        // Ignored after story level 29 and after the first start.
        if (StoryScr.instance.nowLevel > 29) return;
        if (start) return;
        start = true;
        text.setText("text1_21");
        text.setText("text1_22",3);
        Invoke("changeText", 3f);
        Invoke("createCirc", 3f);
        // Shelf 25 lets Clickboom objects react; OnDisable resets it.
        StoryScr.shelf = 25;
    }

    public void changeText()
    {
        text.GetComponent<TextMesh>().color = new Color(1,0.9490196f,0.3176471f);
        text.GetComponent<TextMesh>().fontSize = 70;
    }

    public void createCirc()
    {
        // Every sixth call lowers the interval by 0.05 s, starting from 1 s, until it reaches 0.4.
        count += 1;
        if (count > 5)
        {
            count = 0;
            if (tim > 0.4f)
            {
                tim -= 0.05f;
            }
        }

        // From the 0.4 s interval on, each call spawns two circles.
        if (tim <= 0.4f)
        {
            Instantiate(circ, new Vector3(76, Random.Range(transform.position.y - 3.5f, transform.position.y + 3.5f),0), Quaternion.identity);
        }

        Instantiate(circ, new Vector3(76, Random.Range(transform.position.y - 3.5f, transform.position.y + 3.5f), 0), Quaternion.identity);
        // Reschedules itself, so spawning runs until CancelInvoke in OnDisable.
        Invoke("createCirc", tim);
    }
    public override void undoThis(int button_id)
    {

    }
    // Update is called once per frame
    void Update () {
        if (!start) return;


        mp = Input.mousePosition;
        mousePos2 = Camera.main.ScreenToWorldPoint(mp);
        mousePos2.z = -1;


        if (Input.GetMouseButtonDown(0))
        {


            // A new press replaces the previous trail.
            if (newObj != null)
            {
                Destroy(newObj);
            }

            toD.Clear();
            newObj = Instantiate(lightObj, mousePos2, Quaternion.identity); // Создание объекта линии
            lineRenderer = newObj.GetComponent<LineRenderer>();         // Получаем в переменную компонент LineRenderer


            dotPos = new Vector3(mousePos2.x, mousePos2.y, -1f);  
            lineRenderer.SetPosition(0, dotPos);
            dotCount = 1;

            startTouch = true;                                    // Флаг нажатия
            // One extra vertex beyond the stored points follows the pointer each frame.
            lineRenderer.positionCount = (dotCount + 1);          // Увеличиваем линию на одну вершину
            toD.Add(mousePos2);
        }

        if (startTouch == true)
        {
            if (dotCount < maxAtackStep)                          // Если вершин меньше, чем максимальное количество
            {
                dotPos.Set(mousePos2.x, mousePos2.y, -1);

                lineRenderer.SetPosition(dotCount, dotPos);

                // Distance is measured from the last stored point, not from the moving vertex.
                distance = MyConst.dist(toD[toD.Count - 1], mousePos2);

                if (distance > distForNew)                          // Если растояние от предыдущей вершины до текущего положения мышки/пальца больше минимального
                {
                    dotCount++;// Увеличиваем счетчик вершин
                    toD.Add(mousePos2);
                    lineRenderer.positionCount = (dotCount + 1);    // Увеличиваем линию на одну вершину
                    lineRenderer.SetPosition(dotCount, dotPos);     // Устанавливаем новую вершину до положения мышки/пальца
                }
            }
            else                                                    // В противном случае
            {
                // At seven vertices, the first seven slots shift back one, dropping the oldest.
                // The count falls to six so the next frame writes the pointer into slot six.
                for (int i = 0; i < maxAtackStep - 1; i++)          // Для каждой вершины до последней
                {
                    lineRenderer.SetPosition(i, lineRenderer.GetPosition(i + 1));// Перемещаем точку на одну позицию назад
                }
                dotCount--;// Уменьшаем счетчик вершин 
            }
        }

        if (Input.GetMouseButtonUp(0))                               // Если нажатие закончилось
        {
            startTouch = false;// Выключаем флаг нажатия
            Destroy(newObj);
        }
    }


    /// <summary>
    /// Closes the game: Clickboom stops reacting, spawning is cancelled and active circles are
    /// removed.
    /// </summary>
    public void OnDisable()
    {
        StoryScr.shelf = 0;
        CancelInvoke();
        Circle01scr[] cs = FindObjectsOfType<Circle01scr>();
        foreach (var c in cs)
        {
            Destroy(c.gameObject);
        }
    }
}
