/*
 * Moves a background flying car back and forth between two markers in pixel steps, with a random
 * height, direction, speed and start delay. Local variable 7 counts the cars now flying and local
 * variable 6 sets the maximum. A car waits until there is room, adds itself to the count and
 * removes itself when it passes the far marker. Animator controllers come from a shared
 * FlyingCarController pool, which keeps each claimed entry busy until the car releases it at the
 * end of its pass.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class FlyingCar : MonoBehaviour
{
    /// <summary>
    /// The markers bound both the x travel and the random y range.
    /// </summary>
    public GameObject leftMarker, rightMarker;
    public bool canMove = true;
    public float initialDelay = 5.0f;
    public float waitForMoveDelay = 5.0f;
    /// <summary>
    /// Divided by 100 to give the pause between steps in seconds; e.g. 5 gives 0.05 s.
    /// </summary>
    public float movementDelay;
    public bool isMovingLeft;
    public int speed;
    public FlyingCarController carsController;
    public int animatorID;

    private void Start() {
        PositionCar();
        StartCoroutine(MoveCar());
    }

    private void PositionCar() {
        // Direction is a coin flip, and a car moving left starts at the right marker, and the
        // other way round.
        isMovingLeft = (UnityEngine.Random.Range(0f, 100.0f) >= 50.0f) ? true : false;
        var newPos = this.transform.position;
        if (isMovingLeft) {
            newPos.x = rightMarker.transform.position.x;
        }
        else {
            newPos.x = leftMarker.transform.position.x;
        }
        newPos.y = UnityEngine.Random.Range(leftMarker.transform.position.y, rightMarker.transform.position.y);

        this.transform.position = PixelTools.SnapVector(newPos, true);

        FaceDirection();

        // Integer Random.Range excludes its upper bound, so speed is 1 or 2 pixels per step.
        speed = UnityEngine.Random.Range(1, 3);
    }

    private IEnumerator MoveCar() {
       
        // wait for the delay before starting
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, initialDelay));
        
        //random animator
        RandomizeAnimator();
        // The animator is claimed before this wait, so it stays busy while the car waits for room.
        while(!CanAddNewCar()){
            yield return new WaitForSeconds(UnityEngine.Random.Range(0, initialDelay));
        }
        SignalNewCar();
        while (true) {
            // This loop never ends; canMove pauses it while WaitForMove sets the car up for its
            // next pass.
            yield return new WaitForSeconds((movementDelay / 100.0f));
            if (canMove) {
                if (isMovingLeft) {
                    MoveLeft();
                }
                else {
                    MoveRight();
                }
            }
        }
    }

    private void MoveLeft() {
        this.transform.position += PixelTools.PIXEL_SIZE * speed * Vector3.left;
        // Passing the marker stops the car and flips its direction, though PositionCar in
        // WaitForMove then picks a fresh random direction and start side.
        if (this.transform.position.x < leftMarker.transform.position.x) {
            canMove = false;
            isMovingLeft = !isMovingLeft;
            StartCoroutine(WaitForMove());
        }
            
    }

    private void MoveRight() {
        this.transform.position += PixelTools.PIXEL_SIZE * speed * Vector3.right;
        if (this.transform.position.x > rightMarker.transform.position.x) {
            canMove = false;
            isMovingLeft = !isMovingLeft;
            StartCoroutine(WaitForMove());
        }
            
    }

    /// <summary>
    /// Runs after each pass: it sets up a new start, frees the car's animator and its slot in the
    /// count, then retries at random intervals until there is room, claiming a fresh animator
    /// before movement resumes.
    /// </summary>
    private IEnumerator WaitForMove() {
       
        PositionCar();
        ReleaseAnimator();
        FaceDirection();
        RemoveNewCar();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, waitForMoveDelay));
        while (!canMove) {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0, waitForMoveDelay));
            if(CanAddNewCar()){
                SignalNewCar();
                RandomizeAnimator();
                canMove = true;
            }

        }
    }

    /// <summary>
    /// GetAnimatorIndex marks the chosen index busy, so every claim needs a later ReleaseAnimator
    /// or that entry stays reserved.
    /// </summary>
    private void RandomizeAnimator(){

        Animator anim = GetComponent<Animator>();

        animatorID = carsController.transform.GetComponent<FlyingCarController>().GetAnimatorIndex();
        anim.runtimeAnimatorController = carsController.transform.GetComponent<FlyingCarController>().animators[animatorID];

    }

    private void ReleaseAnimator(){
        carsController.transform.GetComponent<FlyingCarController>().ReleaseAnimator(animatorID);
    }

    /// <summary>
    /// A 180 degree turn about y mirrors the sprite so that it faces right.
    /// </summary>
    private void FaceDirection(){
        // Sprite shell properly oriented are facing left
        if (isMovingLeft){
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0)); 
        }
        else{
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }

    private void SignalNewCar(){
        int currentValue = AC.LocalVariables.GetIntegerValue(7);
        AC.LocalVariables.SetIntegerValue(7, currentValue+1);
    }

    private void RemoveNewCar(){
        int currentValue = AC.LocalVariables.GetIntegerValue(7);
        AC.LocalVariables.SetIntegerValue(7, currentValue-1);
    }

    /// <summary>
    /// Both counts are scene-local variables shared by every car, so the limit applies to all the
    /// cars in the scene together.
    /// </summary>
    private bool CanAddNewCar(){
        int currentCars = AC.LocalVariables.GetIntegerValue(7); 
        int maxCars = AC.LocalVariables.GetIntegerValue(6);

        return (currentCars < maxCars);
    }

}
