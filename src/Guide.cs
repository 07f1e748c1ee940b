/*
 * Places a guide overlay's shader effect over one or two target UI images. ShowHelp measures each
 * target's world corners and converts its centre and diagonal into coordinates local to the canvas
 * named MainCanvas. It writes them to the material of this object's Image as _Center/_Silder and,
 * for the optional second target, _Center2/_Silder2, then sets _Index to the help number. The
 * first target is also handed to the required EventPermeate component. One corners buffer is
 * refilled for every measurement, so each read must follow the GetWorldCorners call it belongs to.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(EventPermeate))]
public class Guide : MonoBehaviour
{
    [HideInInspector]
    public Image target1, target2;
    private Material material;
    private float diameter, current;
    /// <summary>
    /// GetWorldCorners fills this as bottom-left, top-left, top-right, bottom-right, so indices 0
    /// and 2 span the diagonal.
    /// </summary>
    private Vector3[] corners = new Vector3[4];
    private float yVelocity;
    /// <summary>
    /// 提示
    /// </summary>
    /// <param name="helpNum">提示编号</param>
    /// <param name="t1">目标控件</param>
    /// <param name="t2">目标控件2（可选）</param>
    public void ShowHelp(int helpNum, Image t1, Image t2 = null)
    {
        target1 = t1;

        //指定穿透控件
        gameObject.GetComponent<EventPermeate>().target1 = target1.gameObject;

        Canvas canvas = GameObject.Find("MainCanvas").GetComponent<Canvas>();

        target1.rectTransform.GetWorldCorners(corners);

        // The radius is a quarter of the target's diagonal in canvas units: a 200 by 100 target
        // has a diagonal of about 223.6, giving about 55.9.
        diameter = (Vector2.Distance(WorldToCanvasPos(canvas, corners[0]), WorldToCanvasPos(canvas, corners[2])) / 4f);
        // Centre of the rect: left edge plus half the width, and on the next line bottom edge plus
        // half the height.
        float x = corners[0].x + (corners[3].x - corners[0].x) / 2;
        float y = corners[0].y + (corners[1].y - corners[0].y) / 2;
        Vector3 pos = new Vector3(x, y, 0); //目标世界坐标

        //计算目标控件圆心坐标
        Vector2 localPos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, pos, canvas.GetComponent<Camera>(), out localPos);
        pos = new Vector4(localPos.x, localPos.y, 0, 0);
        material = GetComponent<Image>().material;
        material.SetVector("_Center", pos);
        (canvas.transform as RectTransform).GetWorldCorners(corners);
        for (int i = 0; i < corners.Length; i++)
            current = Mathf.Max(Vector3.Distance(WorldToCanvasPos(canvas, corners[i]), pos), current);
        material.SetFloat("_Silder", diameter);

        //计算第二个目标控件的圆心坐标
        if (t2 != null)
        {
            target2 = t2;
            target2.rectTransform.GetWorldCorners(corners);
            // The second target uses half its diagonal, so the same 200 by 100 target gives about
            // 111.8 instead of 55.9.
            diameter = (Vector2.Distance(WorldToCanvasPos(canvas, corners[0]), WorldToCanvasPos(canvas, corners[2])) / 2);
            x = corners[0].x + (corners[3].x - corners[0].x) / 2;
            y = corners[0].y + (corners[1].y - corners[0].y) / 2;
            pos = new Vector3(x, y, 0); //目标世界坐标
            localPos = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, pos, canvas.GetComponent<Camera>(), out localPos);
            pos = new Vector4(localPos.x, localPos.y, 0, 0);
            material = GetComponent<Image>().material;
            material.SetVector("_Center2", pos);
            (canvas.transform as RectTransform).GetWorldCorners(corners);
            for (int i = 0; i < corners.Length; i++)
                current = Mathf.Max(Vector3.Distance(WorldToCanvasPos(canvas, corners[i]), pos), current);
            material.SetFloat("_Silder2", diameter);
        }
        material.SetInt("_Index", helpNum);
    }

    void Update()
    {
    }

    public void PlayAnimation()
    {
    }

    //将世界坐标（三维）转化为画布坐标（二维）
    private Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        Vector2 localPos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, world, canvas.GetComponent<Camera>(), out localPos);
        return localPos;
    }
}
