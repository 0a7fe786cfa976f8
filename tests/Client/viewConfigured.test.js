/* Drawn as the views configure them: Daily Attendance's Arrival/Departure choices (a status's QuickSet click shows the next one and its
   LocalResult's values, Save Attendance sends every row: SelectAllAs), pick list options given as HTML, icon-only buttons, check-box groups, colour pickers,
   a dynamic pick list asked again (Families > New), Quick Assessment's grade fields and its rows sent (nested lists, ForceToList). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const settle = () => new Promise(r => setTimeout(r, 250));
const status = (id, next, text) => ({ Type: 'field', FieldType: 'template', Template: text, QuickSet: { PropertyName: 'StatusID', Value: next }, DataAwareness: { PropertyName: 'StatusID', Value: id, Type: 'show' } });

test('a status click shows the next status, its local result shows the time, and Save Attendance sends the rows', async () => {
    const view = { DataFields: {}, States: { L: { Command: 'LIST', LayoutCommand: 'F' } },
        Actions: { SaveAttendance: { ActionType: 'action', Command: 'SAVE', Label: { Text: 'Save' }, Selection: { SelectAllAs: 'Attendances' } } },
        Layouts: { F: { LayoutCommand: 'F', TopToolbar: [{ Type: 'button', PropertyName: 'SaveAttendance' }],
            Reactions: [{ Trigger: { PropertyNames: ['StatusID'] }, LocalResult: [{ PropertyName: 'StatusID', Result: { s2: { ShowTime: 'True' } } }] }],
            Items: [{ Type: 'list', Items: [status('s1', 's2', 'Present'), status('s2', 's1', 'Tardy'),
                { Type: 'field', FieldType: 'timefield', PropertyName: 'Time', Label: { Text: 'Time' }, DataAwareness: { PropertyName: 'ShowTime', Value: 'true', Type: 'show' } }] }] } } };
    const c = load(f => f.view ? view : { List: JSON.parse(f.action).Command === 'LIST' ? [{ AttendanceID: 'a1', StatusID: 's1' }, { AttendanceID: 'a2', StatusID: 's1' }] : [] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'A', 'LIST', {});
    const row = el.find('.tw-list-item').first(), shown = () => row.find('.tw-template, .tw-field').filter(function () { return this.style.display !== 'none'; }).text();
    assert.strictEqual(shown(), 'Present');
    row.find('.tw-template').first().click(); await settle();
    assert.strictEqual(shown(), 'TardyTime');
    el.find('[data-action=SaveAttendance]').click(); await settle();
    const sent = JSON.parse(c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'SAVE')[0].parameters).Attendances;
    assert.deepStrictEqual(sent.map(a => a.StatusID), ['s2', 's1']);
});

test('a pick list option given as HTML shows its text; an icon-only button shows its icon and QuickTip, not its name', async () => {
    const view = { DataFields: { StatusID: { Attributes: { PicklistField: { PicklistName: 'P' } } } }, States: { E: { Command: 'EDIT', LayoutCommand: 'F' } },
        Actions: { NewForParent: { ActionType: 'action', Command: 'N', Label: { Text: '', IconClass: 'tw-icon-addnew' } },
            Remove: { ActionType: 'action', Command: 'R', Label: { IconClass: 'tw-icon-delete', QuickTip: 'Remove' } } },
        Layouts: { F: { LayoutCommand: 'F', TopToolbar: [{ Type: 'button', PropertyName: 'NewForParent' }, { Type: 'button', PropertyName: 'Remove' }],
            Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'StatusID' }] } } };
    const c = load(f => f.view ? view : f.picklist ? { List: [{ Text: '<div style="color:#2a7">Present</div>', Value: 's1' }] } : { List: [{ StatusID: 's1' }] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'A', 'EDIT', {}); await settle();
    assert.strictEqual(el.find('select option:selected').text(), 'Present');
    assert.strictEqual(el.find('.tw-button').map(function () { return c.$(this).text() + '|' + c.$(this).find('i').attr('class') + '|' + (this.title || ''); }).get().join(' '),
        '|tw-icon-addnew| |tw-icon-delete|Remove');
});

test('a check-box group ticks the record\'s choices and sends the ticked ones as a JSON object; a colour picker writes the colour picked', async () => {
    const view = { DataFields: {}, States: { E: { Command: 'EDIT', LayoutCommand: 'F' } }, Actions: { Save: { ActionType: 'action', Command: 'SAVE' } },
        Layouts: { F: { LayoutCommand: 'F', TopToolbar: [{ Type: 'button', PropertyName: 'Save' }], Items: [{ Type: 'field', FieldType: 'colorpicker', PropertyName: 'Color' },
            { Type: 'field', FieldType: 'checkboxgroup', PropertyName: 'IncludeCalendars', GetItemsFromPropertyName: 'Calendars', GetItemsTextPropertyName: 'Title', GetItemsValuePropertyName: 'CalendarID' }] } } };
    const c = load(f => f.view ? view : { List: [{ Color: '#2a7', IncludeCalendars: '{"c1":"1"}', Calendars: [{ Title: 'School', CalendarID: 'c1' }, { Title: 'Sports', CalendarID: 'c2' }] }] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'A', 'EDIT', {});
    assert.strictEqual(el.find('.tw-color').val(), '#22aa77');
    assert.strictEqual(el.find('.tw-checks :checked').parent().text(), ' School');
    el.find('.tw-checks input').eq(1).prop('checked', true).trigger('change');
    el.find('.tw-color').val('#cc3300').trigger('input');
    el.find('[data-action=Save]').click(); await settle();
    const sent = JSON.parse(c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'SAVE')[0].parameters);
    assert.strictEqual(sent.IncludeCalendars + ' ' + sent.Color, '{"c1":true,"c2":true} #cc3300');
});

test('a dynamic pick list whose first items come with the view is asked again when its field changes (Families > New\'s Responsible Person)', async () => {
    const view = { DataFields: { LeadID: { Attributes: { PicklistField: { PicklistName: 'Leads' } } }, PersonID: { Attributes: { PicklistField: { PicklistName: 'People', DynamicPropertyName: 'LeadID' } } } },
        Picklists: { People: { Items: [{ Text: 'Select a Lead', Value: null }] } }, States: { N: { Command: 'NEW', LayoutCommand: 'F' } },
        Layouts: { F: { LayoutCommand: 'F', Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'LeadID' }, { Type: 'field', FieldType: 'auto', PropertyName: 'PersonID' }] } } };
    const c = load(f => f.view ? view : f.picklist ? { List: JSON.parse(f.picklist).Type === 'Leads' ? [{ Text: 'Noah Rivera', Value: 'l1' }] : JSON.parse(f.picklist).Parameters.LeadID === 'l1' ? [{ Text: 'Elena Rivera', Value: 'p1' }] : [] } : { List: [{}] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'A', 'NEW', {}); await settle();
    el.find('[data-prop=LeadID]').val('l1').trigger('change'); await settle();
    assert.strictEqual(el.find('[data-prop=PersonID] option').last().text(), 'Elena Rivera');
});

test('a dynamic pick list asked again keeps the choice made since: New Donation\'s Campaign, dynamic on itself', async () => {
    const view = { DataFields: { DonationCampaignID: { Attributes: { PicklistField: { PicklistName: 'Campaigns', DynamicPropertyName: 'DonationCampaignID' } } } },
        States: { N: { Command: 'NEW', LayoutCommand: 'F' } }, Layouts: { F: { LayoutCommand: 'F', Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'DonationCampaignID' }] } } };
    const c = load(f => f.view ? view : f.picklist ? { List: [{ Text: 'Spring Gala', Value: 'c1' }] } : { List: [{}] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'D', 'NEW', {}); await settle();
    el.find('[data-prop=DonationCampaignID]').val('c1').trigger('change'); await settle();
    assert.strictEqual(el.find('[data-prop=DonationCampaignID]').val(), 'c1');
});

test('Quick Assessment: a row shows the grade field of the form\'s AssessmentEntryType and Save Assessments sends each period with its rows', async () => {
    const grade = (name, type) => ({ Type: 'field', FieldType: 'numberfield', PropertyName: name, DataAwareness: { PropertyName: 'AssessmentEntryType', Value: type, Type: 'show' } });
    const view = { DataFields: {}, States: { Q: { Command: 'QUICKASSESSMENT', LayoutCommand: 'F' } },
        Actions: { Save: { ActionType: 'action', Command: 'SAVE', Selection: { SelectAllAs: 'Assessments' }, ForceToList: ['Blocks'] } },
        Layouts: { F: { LayoutCommand: 'F', TopToolbar: [{ Type: 'button', PropertyName: 'Save' }],
            Items: [{ Type: 'list', Items: [{ Type: 'list', PropertyName: 'QuickAssessments', Items: [grade('AssessmentID', 'LetterGrade'), grade('PercentageEntered', 'Percentage')] }] }] } } };
    const c = load(f => f.view ? view : { List: JSON.parse(f.action).Command === 'SAVE' ? [] : [{ PeriodID: 'ap1', QuickAssessments: [{ RegistrationID: 'r1' }] }] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'C', 'QUICKASSESSMENT', { AssessmentEntryType: 'Percentage', Blocks: { Include: false } });
    assert.strictEqual(el.find('[data-prop]').filter(function () { return this.parentNode.style.display !== 'none'; }).attr('data-prop'), 'PercentageEntered');
    el.find('[data-prop=PercentageEntered]').val('91.5');
    el.find('[data-action=Save]').click(); await settle();
    const sent = JSON.parse(c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'SAVE')[0].parameters);
    assert.strictEqual(JSON.stringify([sent.Assessments.map(a => [a.PeriodID, a.QuickAssessments.map(q => q.RegistrationID + ' ' + q.PercentageEntered)]), sent.Blocks]), '[[["ap1",["r1 91.5"]]],[{"Include":false}]]');
});
