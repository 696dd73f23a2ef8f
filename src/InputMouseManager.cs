using UnityEngine;
using UnityEngine.UI;

public class InputMouseManager : MonoBehaviour {
	public bool firstClick , win , death, anotherItem, increasing, descreasing, paused;
	public int score;
	public string currentItemPassed = string.Empty;
	public string firstPassedItem = string.Empty;
	public bool currentCircled;
	public int maxCount;
	public Text timer;
	public Text scoreShow;
	public string partImage = "img/";
	public string partPrefab = "prefabs/";
	public GameObject LoseMenu;
	public GameObject currentFigure;

	public float StartTime = 4f;
	public float timeMinusing = .2f;
	public float timeLeft = 2f;
	public float winTimeDelay = .75f;
	public int figureCount = 0;
	public float pauseStartTime;
	public GameObject imageShow;
	public GameObject CanvasGO;
	public GameObject imageBase;

	// Use this for initialization
	void Start () {

		// Resets to normal speed, because Lose leaves timeScale at 0 and Again reloads the scene.
		Time.timeScale = 1f;
	}
	public float GetWinTimeDelay(){
		return winTimeDelay;
	}
	public void Pause(){
		paused = true;
	}
	public void UnPause(){
		paused = false;
	}
	public void ChangeMaxCount(int value){
		maxCount = value;
	}
	public void ChangeCurCircled(bool value){
		currentCircled = value;
	}

	// Space toggles a full freeze. Update runs every frame, whatever timeScale is, so Space also
	// unfreezes, and the release, which lasts one frame, is never missed between physics ticks.
	void Update () {
		if (Input.GetKeyDown (KeyCode.Space)) {
			if (Time.timeScale == 0){
				Time.timeScale =1f;
			}
			else{
				Time.timeScale = 0f;
			}
		}
		//если мышку отжали и мы не выйграли - проиграли
		if (Input.GetKeyUp (KeyCode.Mouse0) && !win && !death && !paused && Time.timeScale > 0)
			Lose();
	}

	// Раз в физикадельный тик будем смотреть срабатывал ли рэйкаст
	void FixedUpdate () {
		//Если мы еще не закончили то будем отсчитывать время
		if (!win && !death && !paused) {
			//Если вдруг время закончилось то проиграли
			if (timeLeft <= 0) {
				// The check comes before the decrement, so the loss fires on the tick after
				// timeLeft reaches zero or below.
				Lose();
			}
			timeLeft -= Time.fixedDeltaTime;
			//Отображение отсчета времени
			timer.text = timeLeft.ToString();
			//при щелчке мыши обнуляемся
			if (Input.GetKeyDown (KeyCode.Mouse0)) {
				firstClick = true;
				MakeRay();
			}
			//если кнопка все еще зажата - проверяем
			if (Input.GetKey (KeyCode.Mouse0)) {
				MakeRay();
			}
		}
	}

	void Lose(){
		//включаем меню проигрыша (текст которые надо осветлить)
		LoseMenu.SetActive (true);
		WinMenuChanger changer = LoseMenu.GetComponent<WinMenuChanger> ();
		changer.MakeScore (score.ToString ());
		//меняем смерть на тру
		death = true;
		Debug.Log ("losed. :C");
		// Freezes physics ticks, so no further input is processed until the scene reloads.
		Time.timeScale = 0;
	}

	/// <summary>
	/// The order matters: ResetData resets the win flag straight after it is set, and
	/// CreateNewFigure then replaces the destroyed figure.
	/// </summary>
	void Win(){
		//увеличиваем счет кружка
		score++;
		Debug.Log ("Win. Score"+score);
		//убираем кликнутую фигуру
		Destroy(currentFigure);
		//говорим что выиграли
		win = true;
		//обнуляем данные
		ResetData ();
		//создаем новую фигуру
		WinStart ();
	}

	void WinStart(){
		//теперь создаем новую рандомную фигуру
		CreateNewFigure ();
	}

	public void Again () {
		// Reloads build scene 1; this clears score and timing back to their inspector values.
		Application.LoadLevel (1);
	}

	//обнуляем данные в методе
	void ResetData(){
		win  = false;
		death = false; 
		anotherItem = false;
		firstClick = false;
		increasing = false;
		descreasing = false; 
		currentCircled = false;
		currentItemPassed = string.Empty;
		firstPassedItem = string.Empty;
		// Each win shortens the allowance. With 4 and 0.2, rounds after wins get 3.8, 3.6, 3.4
		// seconds. The first round uses timeLeft's own start value instead. Nothing clamps it, so
		// enough wins push it to zero or below, and the round is lost at once.
		StartTime -= timeMinusing;
		timeLeft = StartTime;
	}
	public void MakeCurrent(GameObject value){
		currentFigure = value;
	}

	//функция создания новой рандомной фигуры
	void CreateNewFigure () {
		//рандомно выбираем номер фигуры
		int itemToGenerateCount = Random.Range (0, figureCount + 1);
		Debug.Log (itemToGenerateCount + " to generate");
		//ссылаемся на это как элемент игрового мира
		currentFigure = Instantiate(Resources.Load(partPrefab+itemToGenerateCount.ToString()),
		                            transform.position,
		                            transform.rotation)as GameObject;
		//Что бы элемент канвас не влиял на перспективу записываем объект как его дочерний
		currentFigure.transform.parent = CanvasGO.transform;
		//каждый раз выставляем его на базовую позицию (для того что бы зеленый квадратик был на месте)
		currentFigure.transform.position = imageBase.transform.position;
		//масштабируем под размер квадратика
		currentFigure.transform.localScale = imageBase.transform.localScale;
	}

	//раз в физ кадр делаем выстрелы лучами, по этим выстрелам мы уже определяем выняграли мы или проиграли
	void MakeRay(){
		// Collider names other than the background must parse as integers; int.Parse throws
		// otherwise.
		RaycastHit hit;
		//записываем в переменную шоотеры луча к нашей камере
		Ray InputRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		//если луч пересекается с чем-либо
		if (Physics.Raycast(InputRay, out hit, 500.0f)){
			//если луч пересекается не с форном и если то чем мы пересеклись еще не проходили
			if (hit.collider.gameObject.name != "BackGround" && hit.collider.gameObject.name != currentItemPassed) {
				//если уже есть первый элемект то уже делаем проверки
				if (firstPassedItem != string.Empty) {
					//если фигуру мы не кликнули и первый элемент - 1 или наоборот и мы попали в 1 то выиграли
					if (!currentCircled) {
						if (int.Parse (hit.collider.gameObject.name) == maxCount && firstPassedItem == "1" && currentItemPassed == (maxCount - 1).ToString()) {
							Win ();
						} else if (int.Parse(hit.collider.gameObject.name) == 1 && firstPassedItem == maxCount.ToString() && currentItemPassed == "2"){
							Win ();
						}
					}
					//если первый пройденый и следующий одинаковы то тупо ударили по одному и тому же
					//если кликнута фигура то выиграли
					else if (firstPassedItem != string.Empty && 
					         anotherItem && 
					         firstPassedItem == hit.collider.gameObject.name && 
					         currentCircled &&
					         (maxCount + (increasing ? 1 : -1) * (int.Parse(hit.collider.gameObject.name) - int.Parse(currentItemPassed))) % maxCount == 1) {
						Win ();
					}
					//если увеличиваемся 
					if (increasing) {
						//если следующий объект больше, не равняется последнему, и их разница равна единице
						if (int.Parse(hit.collider.gameObject.name) > int.Parse(currentItemPassed)
						    && int.Parse(hit.collider.gameObject.name) - int.Parse(currentItemPassed) == 1)
						{		
							currentItemPassed = hit.collider.gameObject.name;
							anotherItem = true;
						} //или это следующий элемент двенадцатого (первого то бишь) и да есть еще единица)
						else if (int.Parse(currentItemPassed) == maxCount &&
						         hit.collider.gameObject.name == "1"){
							currentItemPassed = hit.collider.gameObject.name;
							anotherItem = true;
						}
						else { // если предыдущий элемент не единица и не последний то проиграли (к тому же при написании точка попадает в максимум)
							Lose ();
							Debug.Log ("icnreasing lose");
						}	                  
					} else if (descreasing) {
						//все тоже самое что и предыдущее но
						if (int.Parse(hit.collider.gameObject.name) < int.Parse(currentItemPassed) 
						    && int.Parse(currentItemPassed) - int.Parse(hit.collider.gameObject.name) == 1){		
							currentItemPassed = hit.collider.gameObject.name;
							anotherItem = true;
						}
						else if (int.Parse(currentItemPassed) == 1 &&
						         hit.collider.gameObject.name == maxCount.ToString()){
							currentItemPassed = hit.collider.gameObject.name;
							anotherItem = true;
						}
						else {
							Lose ();
							Debug.Log ("descreasing lose");
						}
	                 
					}
					// The direction is fixed by the first marker touched next to the first one (on a
					// closed figure the last and the first are next to each other); later hits must
					// follow it.
					if(!increasing && !descreasing){
						//если больше
						int difference = 0;
						if (hit.collider.gameObject.name != "BackGround" && firstPassedItem != string.Empty){
							Debug.Log("hit "+hit.collider.gameObject.name+", first: "+firstPassedItem);
							//проверяем разницу каждый раз
							difference = int.Parse(currentItemPassed) - int.Parse(hit.collider.gameObject.name);
							// On a closed figure the step between the last marker and the first runs the other way.
							if (currentCircled && (difference == maxCount - 1 || difference == 1 - maxCount))
								difference = difference > 0 ? -1 : 1;
							//если между пройденым элементом и между следующим есть разница 1 то идем вниз
							if (difference == 1){
								descreasing = true;			
								anotherItem = true;
								currentItemPassed = hit.collider.gameObject.name;
							} else if (difference == -1){//если между пройденым элементом и между следующим есть разница -1 то идем вверх
								increasing = true;
								anotherItem = true;
								currentItemPassed = hit.collider.gameObject.name;
							}
						}
					}
				} else if (hit.collider.gameObject.name != "BackGround") {
					//если это наш первый пройденый элемент записываем как первый пройденый и как пройденый (для дальнейших проверок)
					firstPassedItem = hit.collider.gameObject.name;
					currentItemPassed = firstPassedItem;
				}
			}
		
		}
	}
}
