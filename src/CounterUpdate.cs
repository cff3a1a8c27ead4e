using UnityEngine;

/// <summary>
/// Animates a label counting toward a target number, roughly _countingTime long at 30 frames per
/// second.
/// </summary>
public class CounterUpdate : MonoBehaviour {

	private int _currentValue;
	private int _destinationValue;
	private int _valueToAdd;

	public UILabel currentText;
	private int _offset=1;

    public int _countingTime = 2000;//milliseconds


	
	// Update is called once per frame
	void Update () {
        if (currentText != null && _valueToAdd != 0)
        {
            if (_destinationValue > _currentValue)
            {
                // On the last step only the remainder is applied, so the counter lands exactly on
                // the target.
                _valueToAdd -= _offset;
                if (_valueToAdd < 0)
                {
                    _offset = _valueToAdd + _offset;
                    _valueToAdd = 0;
                }
                _currentValue += _offset;
            }
            else
            {
                _valueToAdd += _offset;
                if (_valueToAdd > 0)
                {
                    _offset = _offset - _valueToAdd;
                    _valueToAdd = 0;
                }
                _currentValue -= _offset;
            }
            currentText.text = _currentValue.ToString();
        }
	}

	public void setCounterValue(int value){
		currentText.text = value.ToString();
		_currentValue = value;
		_destinationValue = value;
		_valueToAdd=0;
		_offset=1;

	}

	public void counterUpdate(int destValue){
		// Reads the start value back from the label, so the label text must be a valid integer or
		// int.Parse throws. A count still running has _valueToAdd left to reach its destination.
		_currentValue=int.Parse(currentText.text);
		counterUpdate(destValue, destValue-_currentValue-_valueToAdd);
	}

	public void counterUpdate(int destValue,int valueToAdd){

		if (_valueToAdd == 0) {
			// The label is reset only when no count is in progress, which lets overlapping adds
			// accumulate.
			currentText.text = destValue.ToString();
		}

		_valueToAdd+=valueToAdd;
		_destinationValue=destValue;
		_currentValue=destValue-_valueToAdd;

		// Sets the step per frame. For example, adding 600 over 2000 ms gives 600 / 60 = 10 per
		// frame, with a minimum of 1. A _countingTime below 34 ms makes the divisor 0, which
		// throws.
		_offset=Mathf.Abs(_valueToAdd)/(30*_countingTime/1000);
		_offset=Mathf.Max(1,_offset);
	}

}
