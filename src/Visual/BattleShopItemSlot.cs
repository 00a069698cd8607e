/*
 * Drives one slot of the shop carousel from its Position value: the slot turns, fades and shrinks
 * as it moves away from the centre, and its level sprite keeps facing the camera. Update sets the
 * rotation, alpha and scale each frame. LateUpdate then turns the level sprite back toward the
 * camera, so it runs after the slot has already been rotated in that frame.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class BattleShopItemSlot : BaseCaruselItemSlot<BattleShopItem>
    {
        public Camera ReferenceCamera;
        public SpriteRenderer ItemSlotLevel;
        public SpriteRenderer ItemIcon;
        public SpriteRenderer ItemIconEffect;

        private Transform _itemSlotLevelTransform;

        public override void Awake()
        {
            base.Awake();

            // An unassigned camera falls back to Camera.main, so the inspector field may be left
            // empty.
            ReferenceCamera = ReferenceCamera != null ? ReferenceCamera : Camera.main;
            _itemSlotLevelTransform = ItemSlotLevel.transform;
        }

        public void Update()
        {
            // Position 0 faces forward and each unit of Position adds a quarter turn, so Position
            // 1 turns the slot 90 degrees.
            transform.localRotation = Quaternion.Euler(0.0f, Position * 90.0f, 0.0f);
            
            // For example, Position 0.5 gives alpha 0.75 and scale 0.85, and Position -0.5 gives
            // the same values.
            float alpha = 1.0f - Mathf.Abs(Position) * 0.5f;
            float scale = 1.0f - Mathf.Abs(Position) * 0.3f;

            ItemSlotLevel.color = new Color(1f, 1f, 1f, alpha);
            ItemIcon.color = new Color(1f, 1f, 1f, alpha);

            _itemSlotLevelTransform.localScale = new Vector3(scale, scale, scale);
        }

        public void LateUpdate()
        {
            // The target point lies along the camera's forward direction, so the sprite lines up
            // with the view plane instead of pointing at the camera position.
            Vector3 lookAt = _itemSlotLevelTransform.position + ReferenceCamera.transform.rotation * Vector3.forward;
            Vector3 upDirection = ReferenceCamera.transform.rotation * Vector3.up;

            _itemSlotLevelTransform.LookAt(lookAt, upDirection);
        }
    }
}
