// 이펙트 제거 

using UnityEngine;

internal class DestroyEffect : MonoBehaviour {
	
	private ParticleSystem[] EffectInterval;
	
	public float Lifttime;
	
	void Start (){
		
		EffectInterval = GetComponentsInChildren<ParticleSystem>();
		if( EffectInterval == null ){
			EffectInterval[0] = GetComponentInChildren<ParticleSystem>();
		}
		
		// A Lifttime of zero is replaced by the longest child particle duration; for example,
		// durations 1.5, 3 and 2 give 3.
		if( Lifttime == 0){
			//최대값 가지는 사이클 한개를 얻어심
			for(int i = 0 ; i < EffectInterval.Length ; i++){
				if( i == 0){
					Lifttime = EffectInterval[i].duration;
				}
				
				if(0 < i  && Lifttime < EffectInterval[i].duration){
					Lifttime = EffectInterval[i].duration;
				}
			}
		}
		// Removes the whole effect object after that many seconds.
		Destroy(gameObject, Lifttime);//이펙터가 종료 됐을 때 제거.
	}
}
