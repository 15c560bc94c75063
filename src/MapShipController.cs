using UnityEngine;

public class MapShipController : MonoBehaviour
{
    //출발, 스테이지1, 스테이지2, 도달 지점
    [SerializeField]
    private Transform mapStartPosition;
    [SerializeField]
    private Transform mapStage1Position;
    [SerializeField]
    private Transform mapStage2Position;
    [SerializeField]
    private Transform mapGoalPosition;

    //상점과 플레이어의 y좌표
    [SerializeField]
    private Transform bodyShop;
    [SerializeField]
    private Transform player;

    //실제 플레이 한 상태의 y값을 저장
    private float saveDistance;

    //백분율 맵
    private float distance;
    private float goDistance;

    //배 이동지점과 좌표
    private Vector3 nowPosition;
    private Vector3 goalPosition;

    // Start is called before the first frame update
    void Start()
    {
        saveDistance = bodyShop.position.y - player.position.y;
        //스타트 때 한 번 실제 평소에 플레이 했던 값을 저장하기 위한 변수임

        switch (PlayerPrefs.GetInt("Stage"))
        {
            case 0:
                nowPosition = mapStartPosition.position;
                goalPosition = mapStage1Position.position;
                break;
            case 1:
                nowPosition = mapStage1Position.position;
                goalPosition = mapStage2Position.position;
                break;
            case 2:
                nowPosition = mapStage2Position.position;
                goalPosition = mapGoalPosition.position;
                break;
        }
        //스테이지 여부 확인하여 맵의 배 표시 지점 설정

    }

    void Update()
    {
        distance = bodyShop.position.y - player.position.y;
        goDistance = 1f - (distance / saveDistance); //원래 상점의 y값과 플레이어의 y값 사이의 거리의 백분율
        transform.position = new Vector3(nowPosition.x + (goalPosition.x - nowPosition.x) * goDistance, nowPosition.y + (goalPosition.y - nowPosition.y) * goDistance);
    }
}
